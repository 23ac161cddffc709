/*
 * Enforces a pit lock licence through native PIT_LOCK calls: the constructor preloads and
 * initializes the library and starts an hourly re-check. UpdateLicense reopens a session, starts
 * the licence and locks the application when none results, using ReleaseLicense to tear down stale
 * or unlicensed sessions. _isPitLockOpen and HasLicense are the state these two methods share.
 */
namespace solroFen.Studio.Core.Licensing;

using System.Runtime.InteropServices;
using Contract.Internal.Presentation;
using Contract.Services;
using Timer = System.Timers.Timer;
using Contract.Extensions;

public class LicenseChecker : ILicenseManager
{
    private readonly IPlatform _platform;
    private readonly ILogger _logger;
    private readonly IApplicationLocker _applicationLocker;
    /// <summary>
    /// Set by a successful PIT_LOCKOpen and cleared only in ReleaseLicense, after PIT_LOCKClose.
    /// </summary>
    private bool _isPitLockOpen;
    private bool _isUpdating;

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern IntPtr LoadLibrary(string dllToLoad);

    [DllImport("pitlock.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool PIT_LOCKInitialize(bool bInteractive);

    [DllImport("pitlock.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int PIT_LOCKOpen();

    [DllImport("pitlock.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int PIT_LOCKStartLicenceById([MarshalAs(UnmanagedType.LPStr)] string pszAppName,
        uint uiPrgId, uint uMajorRev, uint uMinorRev);

    [DllImport("pitlock.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int PIT_LOCKHasModuleById(int uiModule);

    [DllImport("pitlock.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int PIT_LOCKUpdate();

    [DllImport("pitlock.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int PIT_LOCKEnd();

    [DllImport("pitlock.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void PIT_LOCKClose();

    [DllImport("pitlock.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int PIT_LOCKDoDialog();

    /// <summary>
    /// Stays false after construction until an UpdateLicense call starts a licence.
    /// </summary>
    public bool HasLicense { get; private set; }

    public LicenseChecker(IPlatform platform, ILogger logger, IApplicationLocker locker)
    {
        _platform = platform;
        _logger = logger;
        _applicationLocker = locker;

        LoadPitLockLibrary();

        // 3600000 ms is one hour; each tick runs UpdateLicense on the main thread, and the
        // constructor itself never runs it.
        var timer = new Timer(3600000);
        timer.Elapsed += (_, _) =>
        {
            _platform.OnMainThread(() =>
            {
                UpdateLicense();
            });
        };
        timer.Start();

        Initialize();
    }

    private void LoadPitLockLibrary()
    {
        // Lookup order is the common pit client folder, then the user's Documents "solroFen
        // Studio" folder, then the folder of this assembly.
        var overridePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "solroFen Studio");
        var path = @"C:\Program Files\Common Files\pit\LicMan2\Client\PitLock.dll";

        if (!Path.Exists(path))
        {
            path = Path.Combine(overridePath, "PitLock.dll");
        }

        if (!Path.Exists(path))
        {
            var directoryName = Path.GetDirectoryName(new Uri(typeof(LicenseChecker).Assembly.Location).LocalPath);

            if (directoryName == null)
            {
                return;
            }

            path = Path.Combine(directoryName, "Pitlock.dll");
        }

        if (!Path.Exists(path))
        {
            _logger.Log("The PitLock.dll could not be found.");
            return;
        }

        // Loading the found copy first lets the pitlock.dll imports bind to it; the returned
        // handle is not checked.
        LoadLibrary(path);
    }

    private bool Initialize()
    {
        bool success;
        // Only the three library-load exceptions are swallowed; any other failure propagates to
        // the caller.
        try
        {
            success = PIT_LOCKInitialize(false);
        }
        catch (Exception e) when (IsUnusableLibrary(e))
        {
            success = false;
        }

        if (!success)
        {
            _logger.Log("Failed to initialize the licensing service.");
            return success;
        }

        _logger.Log("Successfully initialized the licensing service.");

        return success;
    }

    public bool UpdateLicense()
    {
        // A nested call returns the cached state instead of starting a second update.
        if (_isUpdating)
        {
            return HasLicense;
        }

        _isUpdating = true;

        // A positive PIT_LOCKUpdate result on an open session triggers a full release, so the open
        // below starts from a closed session.
        if (_isPitLockOpen && PIT_LOCKUpdate() > 0)
        {
            ReleaseLicense();
        }

        try
        {
            // As elsewhere here, only a positive return code counts as success.
            _isPitLockOpen = PIT_LOCKOpen() > 0;

            if (_isPitLockOpen)
            {
                // Requests the licence for application "Studio", program id 12, revision 2.0.
                HasLicense = PIT_LOCKStartLicenceById("Studio", 12, 2, 0) > 0;
            }
        }
        catch (Exception e) when (IsUnusableLibrary(e))
        {
            // A missing or unusable library grants no licence.
            _logger.Log("The PitLock.dll could not be used.");
        }

        // An opened session that yielded no licence is closed again before returning.
        if (_isPitLockOpen && !HasLicense)
        {
            ReleaseLicense();
        }

        if(!HasLicense)
        {
            _logger.Log("Failed to obtain a valid license.");
        }

        _isUpdating = false;

        // Every failed check, including each hourly one, locks the application.
        if(!HasLicense)
            _applicationLocker.LockApplication();

        return HasLicense;
    }

    private static bool IsUnusableLibrary(Exception e) =>
        e is DllNotFoundException or EntryPointNotFoundException or BadImageFormatException;

    /// <summary>
    /// PIT_LOCKEnd runs only with a licence on an open session, so an open but unlicensed session
    /// is just closed and false is returned; HasLicense is cleared in every case.
    /// </summary>
    public bool ReleaseLicense()
    {
        var success = false;

        if (HasLicense && _isPitLockOpen)
        {
            success = PIT_LOCKEnd() > 0;
        }

        if (_isPitLockOpen)
        {
            PIT_LOCKClose();
            _isPitLockOpen = false;
        }

        HasLicense = false;

        return success;
    }
}
