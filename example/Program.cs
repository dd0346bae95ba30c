using System;
using System.Data;

namespace MCME
{
	/// <summary>
	/// Starts the MCME library the way the rest of the software does: loads the
	/// configuration and data, lists them, and reports the registration and trial
	/// </summary>
	public class Program {
		public static void Main(string[] sArgs) {
			Config oConfig = new Config();
			oConfig.loadConfigFile();

			Console.WriteLine("Path: " + oConfig.getPath());
			Console.WriteLine("Port: " + oConfig.getMCMEPort());
			Console.WriteLine("Window: " + oConfig.getWidth() + "x" + oConfig.getHeight() + " at " + oConfig.getLeft() + "," + oConfig.getTop());
			Console.WriteLine("Last location: " + oConfig.getLastLocation());
			Console.WriteLine("Error: " + oConfig.getError());

			printTable(oConfig.getFileLocations());
			printTable(oConfig.getFileTypes());

			// Store the argument as the last location, for the next run
			if(sArgs.Length > 0) {
				oConfig.setLastLocation(sArgs[0]);
				oConfig.saveConfigFile();
			}

			Reg oReg = new Reg();
			bool bRegistered = oReg.checkRegFile(oConfig.getPath());
			int iDaysLeft = oReg.checkTrial(oConfig.getPath());
			Console.WriteLine("Registered: " + bRegistered);
			Console.WriteLine("Trial days left: " + iDaysLeft);
			if(!bRegistered) {
				Console.WriteLine(iDaysLeft > 0 ? Reg.sREGISTERMSG1 : Reg.sREGISTERMSG4);
			}
		}

		/// <summary>
		/// Writes the column names and then each row of the table's sorted view
		/// </summary>
		/// <param name="oTable">The table to list</param>
		private static void printTable(DataTable oTable) {
			Console.WriteLine(oTable.TableName + ":");
			string sHeader = "";
			foreach(DataColumn oColumn in oTable.Columns) {
				sHeader += "\t" + oColumn.ColumnName;
			}
			Console.WriteLine(sHeader);
			foreach(DataRowView oRow in oTable.DefaultView) {
				Console.WriteLine("\t" + string.Join("\t", oRow.Row.ItemArray));
			}
		}
	}
}
