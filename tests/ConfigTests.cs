/*
 * Tests Config by pointing the Common Documents shell folder value in the local machine registry
 * at a new temporary folder for each test, so Config reads and writes its files in that folder's
 * MCME subfolder. Each test may first write config.xml or data.xml there, then loads a Config and
 * checks its defaults, the values that survive a save, the parsing rules and the error text. xUnit
 * builds a new instance per test, so the constructor and Dispose wrap every test.
 */
using System;
using System.Data;
using System.IO;
using Microsoft.Win32;
using Xunit;

// The tests share the registry and the shared documents folder, so they run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MCME.Tests
{
	/// <summary>
	/// Tests of Config against a shared documents folder of the test's own, set in the
	/// test run's own registry (see test.runsettings)
	/// </summary>
	public class ConfigTests : IDisposable {
		/// <summary>
		/// Absolute path of this test's folder, which Dispose deletes with everything in it.
		/// </summary>
		private string sShare;

		public ConfigTests() {
			// A new empty absolute folder as Common Documents, with no MCME folder in it
			sShare = Path.Combine(Path.GetTempPath(), "mcme-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sShare);
			RegistryKey oKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\explorer\\Shell Folders");
			oKey.SetValue("Common Documents", sShare);
			oKey.Close();
		}

		public void Dispose() {
			Directory.Delete(sShare, true);
		}

		/// <summary>
		/// Creates the MCME subfolder if it is not there yet, so that tests can write input files
		/// into it before loading.
		/// </summary>
		private string mcmeFile(string sName) {
			Directory.CreateDirectory(Path.Combine(sShare, "MCME"));
			return Path.Combine(Path.Combine(sShare, "MCME"), sName);
		}

		[Fact]
		public void firstLoadWritesDefaultData() {
			Config oConfig = new Config();
			oConfig.loadConfigFile();

			Assert.Equal(3, oConfig.getFileLocations().Rows.Count);
			// The first location in the default view is the shared folder itself.
			Assert.Equal(sShare, oConfig.getFileLocations().DefaultView[0]["location"]);
			string sExtensions = "";
			foreach(DataRowView oRow in oConfig.getFileTypes().DefaultView) {
				sExtensions += oRow["extension"] + " ";
			}
			// Each of the six default extensions, in the view's order, followed by a space.
			Assert.Equal(".asx .avi .lnk .mp3 .txt .url ", sExtensions);
			Assert.True(File.Exists(mcmeFile("data.xml")));

			// A second load reads the data.xml written by the first, so the counts stay at 3 and 6
			// with no error.
			Config oSecond = new Config();
			oSecond.loadConfigFile();
			Assert.Equal(3, oSecond.getFileLocations().Rows.Count);
			Assert.Equal(6, oSecond.getFileTypes().Rows.Count);
			Assert.Equal("", oSecond.getError());
		}

		[Fact]
		public void savedValuesLoadBack() {
			Config oConfig = new Config();
			oConfig.loadConfigFile();
			oConfig.setMCMEPort(6000);
			oConfig.setLocationWidths(1, 2, 3, 4);
			oConfig.setTypeWidths(11, 12, 13, 14, 15, 16, 17, 18);
			// These window dimensions do not load back as set; the check below expects 800x600 at
			// 0,0.
			oConfig.setWindowDimensions(640, 480, -10, -20);
			oConfig.setLastLocation("C:\\Media");
			oConfig.setError("An error");
			DataRow oRow = oConfig.getFileTypes().NewRow();
			oRow["number"] = 2;
			oRow["name"] = "Edit";
			oRow["extension"] = ".txt";
			oConfig.getFileTypes().Rows.Add(oRow);
			oConfig.saveConfigFile();

			Config oLoaded = new Config();
			oLoaded.loadConfigFile();
			Assert.Equal(6000, oLoaded.getMCMEPort());
			Assert.Equal(new int[] {1, 2, 3, 4}, new int[] {oLoaded.getLocationNameWidth(), oLoaded.getLocationWidth(), oLoaded.getLocationExtenderWidth(), oLoaded.getLocationNumberWidth()});
			Assert.Equal(new int[] {11, 12, 13, 14, 15, 16, 17, 18}, new int[] {oLoaded.getTypeNameWidth(), oLoaded.getExtensionWidth(), oLoaded.getApplicationWidth(), oLoaded.getMinimiseWidth(), oLoaded.getImageWidth(), oLoaded.getTypeExtenderWidth(), oLoaded.getTypeNumberWidth(), oLoaded.getArgumentsWidth()});
			Assert.Equal(new int[] {800, 600, 0, 0}, new int[] {oLoaded.getWidth(), oLoaded.getHeight(), oLoaded.getLeft(), oLoaded.getTop()});
			Assert.Equal("C:\\Media", oLoaded.getLastLocation());
			Assert.Equal("An error", oLoaded.getError());
			// The six default types plus the row added above.
			Assert.Equal(7, oLoaded.getFileTypes().Rows.Count);
			Assert.Equal("Edit", oLoaded.getFileTypes().Select("number = 2")[0]["name"]);
		}

		[Fact]
		public void configFileRules() {
			// An unparseable port, only two location widths and a non-numeric seventh type width.
			File.WriteAllText(mcmeFile("config.xml"), "<mcme><mcmeport value=\"port\"/><locationdimensions value=\"120;90\"/><typedimensions value=\"1;2;3;4;5;6;x;8\"/></mcme>");

			Config oConfig = new Config();
			oConfig.loadConfigFile();

			// A port that won't parse
			Assert.Equal(5550, oConfig.getMCMEPort());
			// A shorter width list changes only the widths it holds
			Assert.Equal(new int[] {120, 90, 100, 30}, new int[] {oConfig.getLocationNameWidth(), oConfig.getLocationWidth(), oConfig.getLocationExtenderWidth(), oConfig.getLocationNumberWidth()});
			// A width that won't parse gets its own default
			Assert.Equal(30, oConfig.getTypeNumberWidth());
			// The width after the bad one is still read, so each width is parsed on its own.
			Assert.Equal(8, oConfig.getArgumentsWidth());
		}

		[Fact]
		public void dataFileThatIsNotXml() {
			File.WriteAllText(mcmeFile("data.xml"), "not xml");

			Config oConfig = new Config();
			oConfig.loadConfigFile();

			// Text that is not XML in data.xml is reported through getError rather than thrown.
			Assert.Equal("Could not load file data.", oConfig.getError());
		}
	}
}
