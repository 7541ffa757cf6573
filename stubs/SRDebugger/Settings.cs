// Stand-in for SRDebugger.Settings and the global SROptionsPropertyChanged delegate of SRDebugger, not the real package.
namespace SRDebugger
{
    public class Settings
    {
        public static Settings Instance { get; } = new Settings();

        public bool IsEnabled { get; } = true;
    }
}

public delegate void SROptionsPropertyChanged(object sender, string propertyName);
