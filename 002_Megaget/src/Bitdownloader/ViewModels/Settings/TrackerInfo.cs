/*
 * Wraps one announce entry as a row of string properties. The constructor fills every property
 * through Update, and Update can be called again with a newer entry to refresh the same object.
 * Each setter goes through the base class's SetField.
 */
namespace Bitdownloader.ViewModels.Settings
{
    using Bitdownloader.Helper;

    class TrackerInfo : NotifyPropertyChangedBase
    {
        private string id;
        private string url;

        private string status;
        private string peers;
        private string message;

        public string Id
        {
            get { return this.id; }
            set { this.SetField(() => this.Id, ref this.id, value); }
        }

        public string Url
        {
            get { return this.url; }
            set { this.SetField(() => this.Url, ref this.url, value); }
        }

        public string Status
        {
            get { return this.status; }
            set { this.SetField(() => this.Status, ref this.status, value); }
        }

        public string Peers
        {
            get { return this.peers; }
            set { this.SetField(() => this.Peers, ref this.peers, value); }
        }

        public string Message
        {
            get { return this.message; }
            set { this.SetField(() => this.Message, ref this.message, value); }
        }

        public TrackerInfo(lt.announce_entry a)
        {
            this.Update(a);
        }

        public void Update(lt.announce_entry a)
        {
            this.Url = a.url;
            this.Message = a.message;
            // Id holds the tier number as text, so entries in the same tier get the same Id.
            this.Id = a.tier.ToString();

            string state = "";
            // Branch order matters: a working entry wins even with failures recorded, and the
            // updating test must come before the plain fails == 0 test or it could never match. A
            // non-working entry with fails above zero keeps the initial state.
            if(a.is_working())
            {
                state = LanguageManager.Instance.GetStrings()[""];
            }
            else if (a.fails == 0 && a.updating)
            {
                state = "";
            }
            else if (a.fails == 0)
            {
                state = "";
            }
            this.Status = state;

            // The completed count (seeders) and the incomplete count are joined into one display
            // string.
            int seeders = a.scrape_complete;
            int peers = a.scrape_incomplete;
            this.Peers = "" + seeders + "" + peers;
        }
    }
}
