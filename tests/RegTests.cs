using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace MCME.Tests
{
	/// <summary>
	/// Tests of Reg in the test run's own user registry (see test.runsettings). No test
	/// writes a registration file that the check accepts.
	/// </summary>
	public class RegTests {
		private const string sKEY = "Software\\GSLWS";

		/// <summary>
		/// Sets the trial's start and last use to the given number of days from now
		/// </summary>
		private void setTrialStart(double dDays) {
			string sTime = DateTime.Now.AddDays(dDays).ToFileTime().ToString();
			RegistryKey oKey = Registry.CurrentUser.CreateSubKey(sKEY);
			oKey.SetValue("mid", sTime);
			oKey.SetValue("mad", sTime);
			oKey.Close();
		}

		[Fact]
		public void trialDays() {
			Reg oReg = new Reg();

			Registry.CurrentUser.DeleteSubKeyTree(sKEY, false);
			Assert.Equal(15, oReg.checkTrial(""));
			Assert.NotNull(Registry.CurrentUser.OpenSubKey(sKEY));

			setTrialStart(-5);
			Assert.Equal(10, oReg.checkTrial(""));

			setTrialStart(-16);
			Assert.Equal(0, oReg.checkTrial(""));

			// A start in the future ends the trial for good
			setTrialStart(1);
			Assert.Equal(0, oReg.checkTrial(""));
			Assert.Equal(0, oReg.checkTrial(""));
		}

		[Fact]
		public void regFileRefused() {
			string sFolder = Path.Combine(Path.GetTempPath(), "mcme-test-" + Guid.NewGuid().ToString("N"));
			string sFile = Path.Combine(sFolder, "reg.xml");
			Directory.CreateDirectory(sFolder);
			Reg oReg = new Reg();

			try {
				Assert.False(oReg.checkRegFile(sFolder));

				File.WriteAllText(sFile, "not xml");
				Assert.False(oReg.checkRegFile(sFolder));

				// A code that is not made of digits never fits a name
				File.WriteAllText(sFile, "<register name=\"Test User\" code=\"no code\"/>");
				Assert.False(oReg.checkRegFile(sFolder));
				Assert.False(oReg.checkRegFile(sFile));
			} finally {
				Directory.Delete(sFolder, true);
			}
		}
	}
}
