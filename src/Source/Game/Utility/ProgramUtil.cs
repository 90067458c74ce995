using System.Diagnostics;
using System;

namespace Game
{
	/// <summary>
	/// ProgramUtil is a simple helper for timestamps and for showing messages and warnings.
	/// It can also open a basic link in the user's web browser.
	/// </summary>
	public class ProgramUtil
	{
		public static long GetMillis()
		{
			// A DateTime tick is 100 ns, so dividing by 10000 gives milliseconds. The value is
			// based on local time.
			return DateTime.Now.Ticks / 10000;
		}

		public static long GetUnixTimestamp()
		{
			return (long)DateTime.UtcNow.Subtract(DateTime.UnixEpoch).TotalSeconds;
		}

		public static string GetPrettyDate(long unixTimestamp)
		{
			return DateTime.UnixEpoch.AddSeconds(unixTimestamp).ToString("yyyy-MM-dd HH:mm:ss");
		}
		
        public static void Message(string message)
        {
            // A plain message never replaces a warning that is still showing. It only shows once
            // the warning's tick has run out.
            if (ProgramState.messageTick <= 0 || ProgramState.warning is null)
            {
                ProgramState.message = message;
                ProgramState.warning = null;
                ProgramState.messageTick = 40;
            }
        }

        /// <summary>
        /// A warning always replaces whatever is shown, and it stays for twice as many ticks as a
        /// message.
        /// </summary>
        public static void Warn(string warning)
        {
            ProgramState.message = null;
            ProgramState.warning = warning;
            ProgramState.messageTick = 80;
        }

        public static void OpenLink(string link)
        {
			Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
        }

        public static void ResetAutosave()
        {
            ProgramState.lastAutosaveUpdate = GetMillis();
        }
    }
}
