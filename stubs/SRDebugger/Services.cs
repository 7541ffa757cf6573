// Stand-in for SRDebugger's services (SRDebugger.Services interfaces and their Implementation classes), not the real package.
using SRF.Service;

namespace SRDebugger.Services
{
    public interface IDebugService
    {
    }

    public interface IConsoleService
    {
    }
}

namespace SRDebugger.Services.Implementation
{
    public class SRDebugService : IDebugService
    {
    }

    public class StandardConsoleService : IConsoleService
    {
        public StandardConsoleService()
        {
            SRServiceManager.RegisterService<IConsoleService>(this);
        }
    }
}
