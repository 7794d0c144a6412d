using System;
using System.Collections.Generic;

namespace Megaget
{
    /// <summary>
    /// Base for the registry that loads plug-ins and picks the right one for a link.
    /// </summary>
    public abstract class IUnrestrictSites
    {
        /// <summary>
        /// Holds plug-in types, not instances. It stays null until a subclass assigns it.
        /// </summary>
        protected List<Type> Sites;

        /// <summary>
        /// Load unrestrictors
        /// </summary>
        public abstract void LoadUnrestrictors();

        /// <summary>
        /// Gets the unrestrictor for the supplied URI
        /// </summary>
        /// <param name="uri">URI for which to search unrestrictors</param>
        /// <returns>Appropriate unrestrictor or null</returns>
        public abstract IUnrestrictor GetUnrestrictorFor(string uri);

        /// <summary>
        /// Gets a list of usable unrestrictors for the supplied URI
        /// </summary>
        /// <param name="uri">URI</param>
        /// <returns>List containing unrestrictors</returns>
        public abstract List<IUnrestrictor> GetUnrestrictorsFor(string uri);
    }
}
