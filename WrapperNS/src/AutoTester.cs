/*
 * Runs an automated load-and-run test over a list of scenario paths by starting the game
 * executable once per candidate and exchanging named events with it through a native test library.
 * For each path whose route and scenario parts are GUIDs, it posts requests and waits for the
 * replies in a fixed order: front end, routes, scenarios, scenario load, then optionally a run.
 * mRWProcess holds the one current process used by the waits and KillRW, and every step appends to
 * a single timestamped log file.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace WrapperNS
{
	class AutoTester
	{
		/// <summary>
		/// Timeouts are in milliseconds, and WaitForEvent counts them down in 100 ms steps, so
		/// 30000 allows about 300 polls.
		/// </summary>
		private const int STARTUP_TIMEOUT = 60000;
		private const int UI_TIMEOUT = 30000;
		private const int SCENARIO_LOAD_TIMEOUT = 600000;
		private const int SCENARIO_RUN_TIMEOUT = 1800000;
		private const string TestLibName = "TestLib.dll";
		private const string RWProcName = "RailWorksProc2.exe";

		private Process mRWProcess;
		private string mLogFilename;

		[DllImport(TestLibName, CallingConvention = CallingConvention.Cdecl)]
		public static extern void TestLibPostEvent(char[] eventName, char[] eventData);
		[DllImport(TestLibName, CallingConvention = CallingConvention.Cdecl)]
		public static extern Boolean TestLibEventPosted(char[] eventName);
		[DllImport(TestLibName, CallingConvention = CallingConvention.Cdecl)]
		public static extern string TestLibConsumeEvent(char[] eventName);
		[DllImport(TestLibName, CallingConvention = CallingConvention.Cdecl)]
		public static extern void TestLibClearQueue();

		public AutoTester()
		{
			mRWProcess = null;
			// The sortable date format contains colons, which Windows file names cannot hold, so
			// they become underscores; the name is relative, so the log is written in the current
			// directory.
			mLogFilename = "AutoTest_" + DateTime.Now.ToString("s").Replace(':', '_') + ".log";
		}

		/// <summary>
		/// Returns false only when an exception escapes, which also abandons the remaining
		/// candidates; single failures are logged and skipped, so true does not mean every scenario
		/// passed.
		/// </summary>
		public Boolean TestAllScenariosLoad(Boolean testScenarios, ArrayList candidates)
		{
			string[] path;
			string routeAsset, scenarioAsset, routeName, scenarioName;
			Boolean runScenarioDone;
			int runTimeout;
			try
			{
				foreach (string candidate in candidates)
				{
					Log("----------------------------------------------------------");
					Log("");
					// Needs at least five backslash-separated parts, with the route at index 2 and
					// the scenario at index 4, so a\b\R\c\S gives R and S; fewer parts throw and
					// end the whole run through the catch.
					path = candidate.Split('\\');
					routeAsset = path[2];
					scenarioAsset = path[4];
					if (Wrapper.IsGuid(routeAsset) && Wrapper.IsGuid(scenarioAsset))
					{
						// The mappings go from display name to GUID, so this finds the key whose
						// value matches and keeps the GUID itself when none does.
						routeName = routeAsset;
						foreach (KeyValuePair<string, string> kvp in Wrapper.Instance.mRouteNameMappings)
						{
							if (kvp.Value.Equals(routeAsset))
							{
								routeName = kvp.Key;
								break;
							}
						}
						scenarioName = scenarioAsset;
						foreach (KeyValuePair<string, string> kvp in Wrapper.Instance.mScenarioNameMappings)
						{
							if (kvp.Value.Equals(scenarioAsset))
							{
								scenarioName = kvp.Key;
								break;
							}
						}
						Log(routeName + ", " + scenarioName);

						// Clears events left by the previous process so they cannot satisfy this
						// run's waits.
						TestLibClearQueue();

						mRWProcess = Process.Start(RWProcName, "1024x768 false 0 false false true false false false en 1x1 false -AutoTest -LogMate");

						Thread.Sleep(5000);

						// A failed wait skips to the next candidate, killing a still-running
						// process first; continue also skips the blank log line and the 5-second
						// pause at the end of the loop.
						if (!WaitForEvent("FRONT_END_LOADED", STARTUP_TIMEOUT, true))
						{
							Log(candidate);
							if (mRWProcess.HasExited)
							{
								Log("Failed to open Railworks - process exited");
								continue;
							}
							else
							{
								Log("Failed to open Railworks - timeout reaching front end");
								KillRW();
								continue;
							}
						}
						TestLibPostEvent(ToCStyleCharArray("LOAD_ROUTES"), ToCStyleCharArray(""));
						if (!WaitForEvent("ROUTES_LOADED", UI_TIMEOUT, true))
						{
							Log(candidate);
							if (mRWProcess.HasExited)
							{
								Log("Failed to load routes list - process exited");
								continue;
							}
							else
							{
								Log("Failed to load routes list - timeout");
								KillRW();
								continue;
							}
						}
						TestLibPostEvent(ToCStyleCharArray("LOAD_SCENARIOS"), ToCStyleCharArray(routeAsset));
						if (!WaitForEvent("SCENARIOS_LOADED", UI_TIMEOUT, true))
						{
							Log(candidate);
							if (mRWProcess.HasExited)
							{
								Log("Failed to load scenarios list - process exited");
								continue;
							}
							else
							{
								Log("Failed to load scenarios list - timeout");
								KillRW();
								continue;
							}
						}
						TestLibPostEvent(ToCStyleCharArray("LOAD_SCENARIO"), ToCStyleCharArray(scenarioAsset));
						if (!WaitForEvent("SCENARIO_LOADED", SCENARIO_LOAD_TIMEOUT, true))
						{
							Log(candidate);
							if (mRWProcess.HasExited)
							{
								Log("Failed to load scenario - process exited ********");
								continue;
							}
							else
							{
								if (TestLibEventPosted(ToCStyleCharArray("SCENARIO_FAILED")))
								{
									Log("Failed to load scenario: *********");
									Log(TestLibConsumeEvent(ToCStyleCharArray("SCENARIO_FAILED")).ToString());
								}
								else
								{
									Log("Failed to load scenario - timeout *********");
								}
								KillRW();
								continue;
							}
						}
						Log("Scenario loaded succesfully");

						if (testScenarios)
						{
							runScenarioDone = false;
							runTimeout = SCENARIO_RUN_TIMEOUT;
							TestLibPostEvent(ToCStyleCharArray("RUN_SCENARIO"), ToCStyleCharArray(""));
							// Polls once a second and checks success, failure and the COP event in
							// that order; the assignment inside each else-if condition both
							// records that event and ends the loop.
							while (!runScenarioDone)
							{
								runScenarioDone = TestLibEventPosted(ToCStyleCharArray("SCENARIO_RUN_SUCCEED"));
								if (runScenarioDone)
								{
									Log("Succeded in RUN scenario:");
									Log(TestLibConsumeEvent(ToCStyleCharArray("SCENARIO_RUN_SUCCEED")).ToString());
								}
								else if (runScenarioDone = TestLibEventPosted(ToCStyleCharArray("SCENARIO_RUN_FAILED")))
								{
									Log(candidate);
									Log("Failed in RUN scenario:");
									Log(TestLibConsumeEvent(ToCStyleCharArray("SCENARIO_RUN_FAILED")).ToString());
								}
								else if (runScenarioDone = TestLibEventPosted(ToCStyleCharArray("SCENARIO_RUN_COP")))
								{
									Log(candidate);
									Log("Cant RUN(scenario contains COP) scenario:");
									Log(TestLibConsumeEvent(ToCStyleCharArray("SCENARIO_RUN_COP")).ToString());
								}
								else if (mRWProcess.HasExited)
								{
									Log(candidate);
									runScenarioDone = true;
									Log("Crash in RUN scenario");
								}
								else
								{
									Thread.Sleep(1000);
									runTimeout -= 1000;
									// The test is strictly less than, so starting from 1800000 the
									// loop ends after 1801 sleeps; the process is then killed
									// after the loop rather than here.
									if (runTimeout < 0)
									{
										Log("Timed out");
										runScenarioDone = true;
									}
								}
							}
						}
						KillRW();
					}
					Log("");
					Thread.Sleep(5000);
				}
			}
			catch (Exception e)
			{
				Log(e.ToString());
				return false;
			}
			finally
			{
				// Runs even after an exception, so the current process is not left running.
				KillRW();
			}
			return true;
		}

		/// <summary>
		/// Returns true at once if the event is already posted; otherwise it polls every 100 ms and
		/// gives up at the timeout or when the process exits, so mRWProcess must be set. When
		/// consume is true the event is removed and its text is discarded.
		/// </summary>
		private Boolean WaitForEvent(string eventName, int timeoutMillis, Boolean consume)
		{
			while (!TestLibEventPosted(ToCStyleCharArray(eventName)))
			{
				Thread.Sleep(100); // Let other things happen
				timeoutMillis -= 100;
				if (timeoutMillis <= 0 || mRWProcess.HasExited)
				{
					return false;
				}
			}
			if (consume)
			{
				TestLibConsumeEvent(ToCStyleCharArray(eventName));
			}
			return true;
		}

		private void Log(string text)
		{
			// The file is opened, appended to and closed on every call.
			using (StreamWriter output = new StreamWriter(mLogFilename, true))
			{
				output.WriteLine(DateTime.Now.ToShortTimeString() + ": " + text);
				output.Close();
			}
		}

		private void KillRW()
		{
			if (mRWProcess != null)
			{
				if (!mRWProcess.HasExited)
				{
					// Kill can throw if the process ends between the check and the call, and that
					// error is ignored.
					try
					{
						mRWProcess.Kill();
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// The native calls receive NUL-terminated arrays, so "LOAD_ROUTES" (11 chars) becomes 12
		/// elements and an empty string becomes a single NUL.
		/// </summary>
		private char[] ToCStyleCharArray(string text)
		{
			char[] ret = new char[text.Length + 1];
			for (int i = 0; i < text.Length; i++)
			{
				ret[i] = text[i];
			}
			ret[text.Length] = '\0';
			return ret;
		}
	}
}
