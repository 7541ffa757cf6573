using SRDebugger.Services;
using SRDebugger.Services.Implementation;
using SRF;
using SRF.Service;

/// <summary>
/// SRDebugger main class.
/// </summary>
public static class SRDebug {
    public const string Version = "1.7.1";    

    /// <summary>
    /// Gets the instance of the SRDebugger services.
    /// </summary>
    public static IDebugService Instance {
        get {
            return SRServiceManager.GetService<IDebugService>();
        }
    }

    /// <summary>
    /// Initializes the debugger.
    /// Ensures that services are created.
    /// </summary>
    public static void Init() {
        // The console service is constructed only when none is registered, so calling Init again
        // does not build a second one.
        if (!SRServiceManager.HasService<IConsoleService>()) {
            // ReSharper disable once ObjectCreationAsStatement
            new StandardConsoleService();
        }

        // The result is discarded. The call only makes sure the debug service exists.
        SRServiceManager.GetService<IDebugService>();
    }
}
