namespace Zentevik.GALNENIA.SpeechExec.Internal.SELogging
{
    /// <summary>
    /// Shared by every module, so the startup header is written once per AppDomain.
    /// </summary>
    public static class StartupTimeLogFlag
    {
        public static bool AssemblyInfoHasBeenLogged = false;
    }
}
