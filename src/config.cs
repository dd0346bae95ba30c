using System;
using System.Data;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace MCME
{
	/// <summary>
	/// This class reads the registry to get the location of the public documents folder
	/// The public documents are then defined to the root folder for configuration files
	/// The class then parses the configuration file - if it exists
	/// The rest of the MCME software can read and write this file through public methods
	/// </summary>
	public class Config {
		private const string sSHAREDLOCATION = "\\MCME\\";
		private const string sCONFIGFILE = "config.xml";
		private const string sDATAFILE = "data.xml";
		private static string sSHAREDDOCREG = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\explorer\\Shell Folders";
		private static string sSHAREDDOCKEY = "Common Documents";
		private static string sDESKTOPDOCKEY = "Desktop";
		private static string sMCMEPORT = "mcmeport";
		private static string sLOCATIONDIMENSIONS = "locationdimensions";
		private static string sTYPEDIMENSIONS = "typedimensions";
		private static string sWINDOWDIMENSIONS = "windowdimensions";
		private static string sSTATUS = "status";
		private static string sERROR = "error";
		private static string sLASTLOCATION = "lastlocation";
		private static string sVALUEATT = "value";
		private static string sSTARTELEMENT = "mcme";

		private int iMCMEPort;
		private string sError;
		private string sStatus;
		private string sSharePath;

		private DataSet dsData;

		private int iWidth = 800;
		private int iHeight = 600;

		private int iTop;
		private int iLeft;

		private int iLocationNumberWidth = 30;
		private int iLocationNameWidth = 100;
		private int iLocationWidth = 100;
		private int iLocationExtenderWidth = 100;

		private int iTypeNumberWidth = 30;
		private int iTypeNameWidth = 100;
		private int iExtensionWidth = 100;
		private int iApplicationWidth = 100;
		private int iArgumentsWidth = 100;
		private int iMinimiseWidth = 100;
		private int iImageWidth = 100;
		private int iTypeExtenderWidth = 100;

		private string sLastLocation;

		public Config() {
			// Obtain the path to the shared location
			sSharePath = findSharedDocumentsPath();

			// Initialise variables
			iMCMEPort = 5550;
			// Error and last location start empty rather than null, because both are written as
			// attribute values when the config is saved.
			sError = "";
			sLastLocation = "";

			// Initialise the values dataset
			dsData = new DataSet();

			// These columns set the schema that the data file and the UI tables use; the sort in
			// sortData depends on "number" and "extension" being present.
			DataTable oFileLocations = new DataTable("FileLocations");
			oFileLocations.Columns.Add("number", System.Type.GetType("System.Int32"));
			oFileLocations.Columns.Add("name", System.Type.GetType("System.String"));
			oFileLocations.Columns.Add("location", System.Type.GetType("System.String"));
			oFileLocations.Columns.Add("extender", System.Type.GetType("System.Boolean"));
			dsData.Tables.Add(oFileLocations);

			DataTable oFileTypes = new DataTable("FileTypes");
			oFileTypes.Columns.Add("number", System.Type.GetType("System.Int32"));
			oFileTypes.Columns.Add("name", System.Type.GetType("System.String"));
			oFileTypes.Columns.Add("extension", System.Type.GetType("System.String"));
			oFileTypes.Columns.Add("application", System.Type.GetType("System.String"));
			oFileTypes.Columns.Add("arguments", System.Type.GetType("System.String"));
			oFileTypes.Columns.Add("minimize", System.Type.GetType("System.Boolean"));
			oFileTypes.Columns.Add("image", System.Type.GetType("System.String"));
			oFileTypes.Columns.Add("extender", System.Type.GetType("System.Boolean"));
			dsData.Tables.Add(oFileTypes);
		}

		/// <summary>
		/// Loads the values from the configuration file
		/// This should be run as soon as possible after the class has been instantiated
		/// </summary>
		public void loadConfigFile() {
			// Get the config's values
			getConfigFileValues();

			// Get the file data
			getFileData();
		}

		/// <summary>
		/// Converts all values to XML and outputs to the configuration file location
		/// </summary>
		public void saveConfigFile() {
			// Just do it
			setConfigFileValues();
			// The config values are written before the data file, so an error recorded while
			// saving data is not in the config file until the next save.
			setFileData();
		}

		/// <summary>
		/// Gets the location of the Common Document directory in the
		/// instance of Windows being run.  Obtains this from the registry.
		/// </summary>
		/// <returns></returns>
		private string findSharedDocumentsPath() {
			// An empty string is returned when the key or value cannot be read. Callers then build
			// paths such as "\MCME\data.xml" relative to the drive root.
			string sPath;

			try {
				// Open HKEY_LOCAL_MACHINE
				RegistryKey regMachine = Registry.LocalMachine;

				// Open specific key
				regMachine = regMachine.OpenSubKey(sSHAREDDOCREG);

				// Obtain value from the key
				sPath = (string)regMachine.GetValue(sSHAREDDOCKEY);

				// Release the key
				regMachine.Close();
			} catch(Exception e) {
				// Didn't work, so send back empty string
				sPath = "";
				Console.WriteLine("Failed to obtain share path from registry.");
			}

			return sPath;
		}

		/// <summary>
		/// Gets the location of the current user's Desktop directory in the
		/// instance of Windows being run.  Obtains this from the registry.
		/// </summary>
		/// <returns></returns>
		private string findDesktopPath() {
			string sPath;

			try {
				// Open HKEY_CURRENT_USER
				RegistryKey regUser = Registry.CurrentUser;

				// Open specific key
				regUser = regUser.OpenSubKey(sSHAREDDOCREG);

				// Obtain value from the key
				sPath = (string)regUser.GetValue(sDESKTOPDOCKEY);

				// Release the key
				regUser.Close();
			} catch(Exception e) {
				// Didn't work, so send back empty string
				sPath = "";
				Console.WriteLine("Failed to obtain share path from registry.");
			}

			return sPath;
		}

		/// <summary>
		/// Data retrieval function to get locations for use within the application
		/// </summary>
		/// <returns></returns>
		public DataTable getFileLocations() {
			try {
				// Tables[name] returns null for a table that does not exist instead of throwing,
				// so callers must check for null either way.
				return dsData.Tables["FileLocations"];
			} catch(Exception e) {
				return null;
			}
		}

		/// <summary>
		/// Gets the file types
		/// </summary>
		/// <returns></returns>
		public DataTable getFileTypes() {
			try {
				return dsData.Tables["FileTypes"];
			} catch(Exception e) {
				return null;
			}
		}

		/// <summary>
		/// Retrieval function for over-network use
		/// </summary>
		/// <returns></returns>
		public int getMCMEPort() {
			return iMCMEPort;
		}

		/// <summary>
		/// Sort the data
		/// </summary>
		/// <returns></returns>
		private bool sortData() {
			bool bSorted = false;

			// Check the data contains both tables and the correct columns
			if((dsData.Tables.Contains("FileLocations")) && (dsData.Tables.Contains("FileTypes"))) {
				if(dsData.Tables["FileLocations"].Columns.Contains("number")) {
					dsData.Tables["FileLocations"].DefaultView.Sort = "number";
				}
				if((dsData.Tables["FileTypes"].Columns.Contains("extension")) && (dsData.Tables["FileTypes"].Columns.Contains("number"))) {
					// File types are ordered by extension first and then by number, so all actions
					// for one extension sit next to each other.
					dsData.Tables["FileTypes"].DefaultView.Sort = "extension, number";
				}
				bSorted = true;
			} else {
				// Missing tables are recorded as the stored error, which saveConfigFile then
				// writes into the config file.
				setError("Data does not contain required tables for sort.");
			}

			return bSorted;
		}

		/// <summary>
		/// This gets the locations and typing from the data file,
		/// inserting default data if the file does not exist
		/// </summary>
		private void getFileData() {
			string sFilename = sSharePath + sSHAREDLOCATION + sDATAFILE;

			// Check for file existence
			if(File.Exists(sFilename)) {
				// Open the specified file as a stream reader
				StreamReader oDataFile = new StreamReader(sFilename);

				try {
					// Read the xml from the file and populate the datasets
					dsData.ReadXml(oDataFile);
					// Force sorting also
					sortData();
				} catch(Exception e) {
					// A failed load only records an error; any rows read before the failure stay
					// in the dataset.
					setError("Could not load file data.");
				} finally {
					// Close the file
					oDataFile.Close();
				}
			} else {
				// Insert new default data
				DataRow oRow;

				// local shared directory
				oRow = dsData.Tables["FileLocations"].NewRow();
				oRow["number"] = 1;
				oRow["name"] = "Public Documents";
				// The first location is the shared documents folder itself. It is empty if the
				// registry lookup failed.
				oRow["location"] = sSharePath;
				oRow["extender"] = true;
				dsData.Tables["FileLocations"].Rows.Add(oRow);

				// local desktop directory
				oRow = dsData.Tables["FileLocations"].NewRow();
				oRow["number"] = 2;
				oRow["name"] = "Desktop";
				oRow["location"] = findDesktopPath();
				oRow["extender"] = true;
				dsData.Tables["FileLocations"].Rows.Add(oRow);

				// Insert a radio location
				oRow = dsData.Tables["FileLocations"].NewRow();
				oRow["number"] = 3;
				oRow["name"] = "Radio";
				// Bracketed values such as [RADIO], [PLAY] and [DEFAULT] are markers rather than
				// paths or programs.
				oRow["location"] = "[RADIO]";
				oRow["extender"] = true;
				dsData.Tables["FileLocations"].Rows.Add(oRow);

				// Insert the play avi data row
				oRow = dsData.Tables["FileTypes"].NewRow();
				oRow["number"] = 1;
				oRow["name"] = "Play";
				oRow["extension"] = ".avi";
				oRow["application"] = "[PLAY]";
				oRow["arguments"] = "";
				oRow["minimize"] = false;
				oRow["image"] = "";
				oRow["extender"] = false;
				dsData.Tables["FileTypes"].Rows.Add(oRow);

				// Insert the play mp3 data row
				oRow = dsData.Tables["FileTypes"].NewRow();
				// Every default type uses number 1, so within each extension the sort by number
				// has nothing to separate.
				oRow["number"] = 1;
				oRow["name"] = "Play";
				oRow["extension"] = ".mp3";
				oRow["application"] = "[PLAY]";
				oRow["arguments"] = "";
				oRow["minimize"] = false;
				oRow["image"] = "";
				oRow["extender"] = true;
				dsData.Tables["FileTypes"].Rows.Add(oRow);

				// Insert the windows application data row
				oRow = dsData.Tables["FileTypes"].NewRow();
				oRow["number"] = 1;
				oRow["name"] = "Open";
				oRow["extension"] = ".lnk";
				oRow["application"] = "[DEFAULT]";
				oRow["arguments"] = "";
				oRow["minimize"] = true;
				oRow["image"] = "";
				oRow["extender"] = false;
				dsData.Tables["FileTypes"].Rows.Add(oRow);

				// Insert the notepad data row
				oRow = dsData.Tables["FileTypes"].NewRow();
				oRow["number"] = 1;
				oRow["name"] = "Open";
				oRow["extension"] = ".txt";
				oRow["application"] = "notepad.exe";
				oRow["arguments"] = "";
				oRow["minimize"] = true;
				oRow["image"] = "";
				oRow["extender"] = false;
				dsData.Tables["FileTypes"].Rows.Add(oRow);

				// Insert the radio video data row
				oRow = dsData.Tables["FileTypes"].NewRow();
				oRow["number"] = 1;
				oRow["name"] = "Radio";
				oRow["extension"] = ".asx";
				oRow["application"] = "[PLAY]";
				oRow["arguments"] = "";
				oRow["minimize"] = false;
				oRow["image"] = "";
				oRow["extender"] = true;
				dsData.Tables["FileTypes"].Rows.Add(oRow);

				// Insert the link web shortcut data row
				oRow = dsData.Tables["FileTypes"].NewRow();
				oRow["number"] = 1;
				oRow["name"] = "Link";
				oRow["extension"] = ".url";
				oRow["application"] = "[DEFAULT]";
				oRow["arguments"] = "";
				oRow["minimize"] = true;
				oRow["image"] = "";
				oRow["extender"] = false;
				dsData.Tables["FileTypes"].Rows.Add(oRow);

				// Sort the data
				sortData();

				// Save the data
				setFileData();
			}
		}

		/// <summary>
		/// Writes the locations and types to the data file
		/// </summary>
		public void setFileData() {
			string sFilename = sSharePath + sSHAREDLOCATION + sDATAFILE;

			// Create the MCME folder if it does not exist yet
			Directory.CreateDirectory(sSharePath + sSHAREDLOCATION);

			// Open the file as a stream writer
			StreamWriter oWriter = new StreamWriter(sFilename);

			try {
				// Write the dataset to the stream
				dsData.WriteXml(oWriter);
			} catch(Exception e) {
				setError("Could not save file data");
			} finally {
				// Close the file
				oWriter.Close();
			}
		}

		/// <summary>
		/// Gets the strings from the config file and populates the data members
		/// </summary>
		private void getConfigFileValues() {
			// Specify the filename and stream it
			string sFilename = sSharePath + sSHAREDLOCATION + sCONFIGFILE;

			// Parse the file if it exists, otherwise, leave with default values
			try {
				// A missing config file raises an IOException that is caught below, so the
				// defaults from the field initialisers and the constructor stay in force.
				Stream oFile = File.OpenRead(sFilename);

				try {
					parseConfigFile(oFile);
				} finally {
					oFile.Close();
					oFile = null;
				}
			} catch (IOException io) {
				System.Console.WriteLine("Error Occured while reading XML: " + io.Message);
			}
		}

		/// <summary>
		/// Writes the current values to the config file
		/// </summary>
		private void setConfigFileValues() {
			// Specify the filename and stream it
			string sFilename = sSharePath + sSHAREDLOCATION + sCONFIGFILE;

			try {
				// Create the MCME folder if it does not exist yet
				Directory.CreateDirectory(sSharePath + sSHAREDLOCATION);

				// File.Create truncates any existing config file, so every value is rewritten on
				// each save.
				Stream oFile = File.Create(sFilename);

				try {
					writeConfigFile(oFile);
				} finally {
					oFile.Close();
					oFile = null;
				}
			} catch(IOException e) {
				Console.WriteLine("error occured: " + e.Message);
			}
		}

		/// <summary>
		/// Writes the values into the current stream, which is initialised from
		/// a file
		/// </summary>
		/// <param name="oStream"></param>
		private void writeConfigFile(Stream oStream) {
			try {
				// With a null encoding, XmlTextWriter writes UTF-8 and leaves the encoding
				// attribute out of the declaration.
				XmlTextWriter oWriter = new XmlTextWriter(oStream, null);

				try {
					oWriter.WriteStartDocument();

					oWriter.WriteStartElement(sSTARTELEMENT);

					oWriter.WriteStartElement(sMCMEPORT);
					oWriter.WriteAttributeString(sVALUEATT, iMCMEPort.ToString());
					oWriter.WriteEndElement();

					oWriter.WriteStartElement(sLOCATIONDIMENSIONS);
					// Column widths are written in the order name, location, extender, number;
					// parseConfigFile reads positions 0 to 3 in this same order, so changing one
					// side means changing the other. For example, the defaults give
					// "100;100;100;30".
					oWriter.WriteAttributeString(sVALUEATT, iLocationNameWidth + ";" + iLocationWidth + ";" + iLocationExtenderWidth + ";" + iLocationNumberWidth);
					oWriter.WriteEndElement();

					oWriter.WriteStartElement(sTYPEDIMENSIONS);
					// The type widths are written in the order name, extension, application,
					// minimise, image, extender, number, arguments. This matches the indexes 0 to
					// 7 in parseConfigFile, not the parameter order of setTypeWidths. The defaults
					// give "100;100;100;100;100;100;30;100".
					oWriter.WriteAttributeString(sVALUEATT, iTypeNameWidth + ";" + iExtensionWidth + ";" + iApplicationWidth + ";" + iMinimiseWidth + ";" + iImageWidth + ";" + iTypeExtenderWidth + ";" + iTypeNumberWidth + ";" + iArgumentsWidth);
					oWriter.WriteEndElement();

					oWriter.WriteStartElement(sWINDOWDIMENSIONS);
					// Written as width;height;left;top, for example "800;600;0;0". parseConfigFile
					// reads the four values back in this order.
					oWriter.WriteAttributeString(sVALUEATT, iWidth + ";" + iHeight + ";" + iLeft + ";" + iTop);
					oWriter.WriteEndElement();

					oWriter.WriteStartElement(sERROR);
					oWriter.WriteAttributeString(sVALUEATT, sError);
					oWriter.WriteEndElement();

					oWriter.WriteStartElement(sLASTLOCATION);
					oWriter.WriteAttributeString(sVALUEATT, sLastLocation);
					oWriter.WriteEndElement();

					oWriter.WriteEndElement();

					oWriter.WriteEndDocument();
				} finally {
					oWriter.Close();
				}
			} catch(XmlException xe) {
				Console.WriteLine("error occured: " + xe.Message);
			}
		}

		/// <summary>
		/// Reads a stream containing the XML representation of values, like
		/// a config file, passed in as a parameter.
		/// </summary>
		/// <param name="oStream">The input stream to read</param>
		private void parseConfigFile(Stream oStream) {
			try {
				XmlTextReader oReader = new XmlTextReader(oStream);
				// No resolver is set, so the reader does not fetch external entities or DTDs while
				// it parses the config file.
				oReader.XmlResolver = null;

				while(oReader.Read()) {
					switch(oReader.NodeType) {
						case XmlNodeType.Element:
							// If it is the port number, check the value is numeric
							if(oReader.Name.Equals(sMCMEPORT)) {
								// The value is read from the "value" attribute of each known
								// element. Element names that are not listed here are ignored, so
								// unknown elements in the file do no harm.
								oReader.MoveToAttribute(sVALUEATT);
								try {
									// A port that will not parse falls back to 5550, the same
									// default the constructor sets.
									iMCMEPort = int.Parse(oReader.Value);
								} catch(Exception e) {
									// If not valid, pick default
									iMCMEPort = 5550;
								}
							} else if(oReader.Name.Equals(sERROR)) {
								oReader.MoveToAttribute(sVALUEATT);
								sError = oReader.Value;
							} else if(oReader.Name.Equals(sLASTLOCATION)) {
								oReader.MoveToAttribute(sVALUEATT);
								sLastLocation = oReader.Value;
							} else if(oReader.Name.Equals(sLOCATIONDIMENSIONS)) {
								oReader.MoveToAttribute(sVALUEATT);
								string sDimensions = oReader.Value;
								// An empty or missing value attribute leaves every location width
								// at its current value. Each further field is parsed only when the
								// split produced enough parts, so a shorter list such as "120;90"
								// updates only the first two widths and keeps the rest.
								if(sDimensions.Length > 0) {
									string[] oDimensions = sDimensions.Split(';');
									if(oDimensions.Length > 0) {
										try {
											iLocationNameWidth = int.Parse(oDimensions[0]);
										} catch(Exception e) {
											// If not valid, pick default
											iLocationNameWidth = 100;
										}
										if(oDimensions.Length > 1) {
											try {
												iLocationWidth = int.Parse(oDimensions[1]);
											} catch(Exception e) {
												// If not valid, pick default
												iLocationWidth = 100;
											}
											if(oDimensions.Length > 2) {
												try {
													iLocationExtenderWidth = int.Parse(oDimensions[2]);
												} catch(Exception e) {
													// If not valid, pick default
													iLocationExtenderWidth = 100;
												}
												if(oDimensions.Length > 3) {
													try {
														iLocationNumberWidth = int.Parse(oDimensions[3]);
													} catch(Exception e) {
														// If not valid, pick default
														iLocationNumberWidth = 30;
													}
												}
											}
										}
									}
								}
							} else if(oReader.Name.Equals(sTYPEDIMENSIONS)) {
								oReader.MoveToAttribute(sVALUEATT);
								string sDimensions = oReader.Value;
								// The same prefix rule applies here. Only as many widths as the
								// string holds are updated, and a part that will not parse falls
								// back to its own default (30 for the number column, 100 for the
								// others).
								if(sDimensions.Length > 0) {
									string[] oDimensions = sDimensions.Split(';');
									if(oDimensions.Length > 0) {
										try {
											iTypeNameWidth = int.Parse(oDimensions[0]);
										} catch(Exception e) {
											// If not valid, pick default
											iTypeNameWidth = 100;
										}
										if(oDimensions.Length > 1) {
											try {
												iExtensionWidth = int.Parse(oDimensions[1]);
											} catch(Exception e) {
												// If not valid, pick default
												iExtensionWidth = 100;
											}
											if(oDimensions.Length > 2) {
												try {
													iApplicationWidth = int.Parse(oDimensions[2]);
												} catch(Exception e) {
													// If not valid, pick default
													iApplicationWidth = 100;
												}
												if(oDimensions.Length > 3) {
													try {
														iMinimiseWidth = int.Parse(oDimensions[3]);
													} catch(Exception e) {
														// If not valid, pick default
														iMinimiseWidth = 100;
													}
													if(oDimensions.Length > 4) {
														try {
															iImageWidth = int.Parse(oDimensions[4]);
														} catch(Exception e) {
															// If not valid, pick default
															iImageWidth = 100;
														}
														if(oDimensions.Length > 5) {
															try {
																iTypeExtenderWidth = int.Parse(oDimensions[5]);
															} catch(Exception e) {
																// If not valid, pick default
																iTypeExtenderWidth = 100;
															}
															if(oDimensions.Length > 6) {
																try {
																	iTypeNumberWidth = int.Parse(oDimensions[6]);
																} catch(Exception e) {
																	// If not valid, pick default
																	iTypeNumberWidth = 30;
																}
																if(oDimensions.Length > 7) {
																	try {
																		iArgumentsWidth = int.Parse(oDimensions[7]);
																	} catch(Exception e) {
																		// If not valid, pick default
																		iArgumentsWidth = 100;
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							} else if(oReader.Name.Equals(sWINDOWDIMENSIONS)) {
								oReader.MoveToAttribute(sVALUEATT);
								string sDimensions = oReader.Value;
								// Window values read from the file are not clamped here. Only
								// setWindowDimensions enforces the 800x600 minimum and
								// non-negative position, so a hand-edited file can still load a
								// smaller window or a negative position.
								if(sDimensions.Length > 0) {
									string[] oDimensions = sDimensions.Split(';');
									if(oDimensions.Length > 0) {
										try {
											iWidth = int.Parse(oDimensions[0]);
										} catch(Exception e) {
											// If not valid, pick default
											iWidth = 800;
										}
										if(oDimensions.Length > 1) {
											try {
												iHeight = int.Parse(oDimensions[1]);
											} catch(Exception e) {
												// If not valid, pick default
												iHeight = 600;
											}
											if(oDimensions.Length > 2) {
												try {
													iLeft = int.Parse(oDimensions[2]);
												} catch(Exception e) {
													// If not valid, pick default
													iLeft = 0;
												}
												if(oDimensions.Length > 3) {
													try {
														iTop = int.Parse(oDimensions[3]);
													} catch(Exception e) {
														// If not valid, pick default
														iTop = 0;
													}
												}
											}
										}
									}
								} 
							}
							break;
						default:
							break;
					}
				}
			} catch(XmlException xe) {
				Console.WriteLine("error occured: " + xe.Message);
			}
		}
		/// <summary>
		/// Sets a new error to store online
		/// </summary>
		/// <param name="sTheError">The error to store</param>
		public void setError(string sTheError) {
			sError = sTheError;
		}

		/// <summary>
		/// Sets a new status to store online
		/// </summary>
		/// <param name="sTheStatus">The machine status to store</param>
		public void setStatus(string sTheStatus) {
			sStatus = sTheStatus;
		}

		/// <summary>
		/// Sets the MCME port number to store online
		/// </summary>
		/// <param name="iThePort">The port to store</param>
		public void setMCMEPort(int iThePort) {
			iMCMEPort = iThePort;
		}

		/// <summary>
		/// Gets the width of the Location name column
		/// </summary>
		/// <returns></returns>
		public int getLocationNameWidth() {
			return iLocationNameWidth;
		}

		/// <summary>
		/// Gets the width of the Location number column
		/// </summary>
		/// <returns></returns>
		public int getLocationNumberWidth() {
			return iLocationNumberWidth;
		}

		/// <summary>
		/// Gets the width of the Location location column
		/// </summary>
		/// <returns></returns>
		public int getLocationWidth() {
			return iLocationWidth;
		}

		/// <summary>
		/// Gets the width of the Type number column
		/// </summary>
		/// <returns></returns>
		public int getTypeNumberWidth() {
			return iTypeNumberWidth;
		}

		/// <summary>
		/// Gets the width of the Type name column
		/// </summary>
		/// <returns></returns>
		public int getTypeNameWidth() {
			return iTypeNameWidth;
		}

		/// <summary>
		/// Gets the width of the Type extension column
		/// </summary>
		/// <returns></returns>
		public int getExtensionWidth() {
			return iExtensionWidth;
		}

		/// <summary>
		/// Gets the width of the Type application column
		/// </summary>
		/// <returns></returns>
		public int getApplicationWidth() {
			return iApplicationWidth;
		}

		/// <summary>
		/// Gets the width of the Type arguments column
		/// </summary>
		/// <returns></returns>
		public int getArgumentsWidth() {
			return iArgumentsWidth;
		}

		/// <summary>
		/// Gets the width of the Type minimise column
		/// </summary>
		/// <returns></returns>
		public int getMinimiseWidth() {
			return iMinimiseWidth;
		}

		/// <summary>
		/// Gets the width of the Type image column
		/// </summary>
		/// <returns></returns>
		public int getImageWidth() {
			return iImageWidth;
		}

		/// <summary>
		/// Gets the width of the Location extender column
		/// </summary>
		/// <returns></returns>
		public int getLocationExtenderWidth() {
			return iLocationExtenderWidth;
		}

		/// <summary>
		/// Gets the width of the Type extender column
		/// </summary>
		/// <returns></returns>
		public int getTypeExtenderWidth() {
			return iTypeExtenderWidth;
		}

		/// <summary>
		/// Gets the width of the main window
		/// </summary>
		/// <returns></returns>
		public int getWidth() {
			return iWidth;
		}

		/// <summary>
		/// Gets the height of the main window
		/// </summary>
		/// <returns></returns>
		public int getHeight() {
			return iHeight;
		}

		/// <summary>
		/// Gets the top location of the main window
		/// </summary>
		/// <returns></returns>
		public int getTop() {
			return iTop;
		}

		/// <summary>
		/// Gets the left location of the main window
		/// </summary>
		/// <returns></returns>
		public int getLeft() {
			return iLeft;
		}

		/// <summary>
		/// Sets the location widths for the next settings commit
		/// </summary>
		/// <param name="iTheLocationNameWidth"></param>
		/// <param name="iTheLocationWidth"></param>
		/// <param name="iTheExtenderWidth"></param>
		/// <param name="iTheLocationNumberWidth"></param>
		public void setLocationWidths(int iTheLocationNameWidth, int iTheLocationWidth, int iTheExtenderWidth, int iTheLocationNumberWidth) {
			iLocationNameWidth = iTheLocationNameWidth;
			iLocationWidth = iTheLocationWidth;
			iLocationExtenderWidth = iTheExtenderWidth;
			iLocationNumberWidth = iTheLocationNumberWidth;
		}

		/// <summary>
		/// Sets the type widths for the next settings commit
		/// </summary>
		/// <param name="iTheTypeNameWidth"></param>
		/// <param name="iTheExtensionWidth"></param>
		/// <param name="iTheApplicationWidth"></param>
		/// <param name="iTheArgumentsWidth"></param>
		/// <param name="iTheMinimiseWidth"></param>
		/// <param name="iTheImageWidth"></param>
		/// <param name="iTheExtenderWidth"></param>
		/// <param name="iTheTypeNumberWidth"></param>
		public void setTypeWidths(int iTheTypeNameWidth, int iTheExtensionWidth, int iTheApplicationWidth, int iTheMinimiseWidth, int iTheImageWidth, int iTheExtenderWidth, int iTheTypeNumberWidth, int iTheArgumentsWidth) {
			iTypeNameWidth = iTheTypeNameWidth;
			iExtensionWidth = iTheExtensionWidth;
			iApplicationWidth = iTheApplicationWidth;
			iMinimiseWidth = iTheMinimiseWidth;
			iImageWidth = iTheImageWidth;
			iTypeExtenderWidth = iTheExtenderWidth;
			iTypeNumberWidth = iTheTypeNumberWidth;
			iArgumentsWidth = iTheArgumentsWidth;
		}

		/// <summary>
		/// Sets the width, height, xpos and ypos for the main window, for the next
		/// commit to config settings
		/// </summary>
		/// <param name="iTheWidth"></param>
		/// <param name="iTheHeight"></param>
		/// <param name="iTheLeft"></param>
		/// <param name="iTheTop"></param>
		public void setWindowDimensions(int iTheWidth, int iTheHeight, int iTheLeft, int iTheTop) {
			// The window is clamped to at least 800x600 and to a non-negative left/top, so a
			// minimised or off-screen position is not saved.
			if(iTheWidth < 800) {iTheWidth = 800;}
			if(iTheHeight < 600) {iTheHeight = 600;}
			if(iTheLeft < 0) {iTheLeft = 0;}
			if(iTheTop < 0) {iTheTop = 0;}
			iWidth = iTheWidth;
			iHeight = iTheHeight;
			iLeft = iTheLeft;
			iTop = iTheTop;
		}

		/// <summary>
		/// Retrieves the last error stored
		/// </summary>
		/// <returns>The error message that was stored (if any)</returns>
		public string getError() {
			return sError;
		}

		/// <summary>
		/// Retrieves the last machine status stored
		/// </summary>
		/// <returns>The machine status that was stored (if any)</returns>
		public string getStatus() {
			return sStatus;
		}

		/// <summary>
		/// Returns the path for MCME
		/// </summary>
		/// <returns></returns>
		public string getPath() {
			// The returned path ends with a backslash, so file names can be appended directly.
			return sSharePath + sSHAREDLOCATION;
		}

		/// <summary>
		/// Retrieves the last location, from the last time the application
		/// was run
		/// </summary>
		/// <returns>The last location the app was pointing to</returns>
		public string getLastLocation() {
			return sLastLocation;
		}

		/// <summary>
		/// Sets a new last save location, for recalling later
		/// </summary>
		/// <param name="sTheLocation"></param>
		public void setLastLocation(string sTheLocation) {
			sLastLocation = sTheLocation;
		}
	}
}
