/*
 * Holds a fixed page title plus the web service URL, user and password as change-notifying
 * properties, all three starting as empty strings.
 */
namespace solroFen.Studio.Core.Shell.Wizards
{
    public class WebservicePageViewModel : Contract.ObservableObject
    {
        private string _serviceUrl = string.Empty;
        private string _user = string.Empty;
        private string _password = string.Empty;

        public string PageTitle { get; }

        public string ServiceUrl
        {
            get { return _serviceUrl; }
            set { SetProperty(ref _serviceUrl, value); }
        }

        public string User
        {
            get { return _user; }
            set { SetProperty(ref _user, value); }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        public WebservicePageViewModel(string pageTitle)
        {
            PageTitle = pageTitle;
        }
    }
}
