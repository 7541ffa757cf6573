// Stand-in for SRDebugger.Settings and the global SROptionsPropertyChanged delegate of SRDebugger, not the real package.
namespace SRDebugger
{
    public class Settings
    {
        private static Settings _instance;

        public static Settings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Settings();
                }
                return _instance;
            }
        }

        public bool IsEnabled { get; } = true;
    }
}

public delegate void SROptionsPropertyChanged(object sender, string propertyName);
