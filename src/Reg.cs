/*
 * Decides whether MCME is licensed by two routes: a time-limited trial tracked in the current
 * user's registry, and a registration file whose code attribute must match a value derived from
 * its name attribute. checkTrial returns the days left and rewrites its registry values on every
 * call. checkRegFile finds and opens the XML file, and parseRegFile reads it. checkCodes builds
 * the expected code through makeRegCode's chain of string mutations and compares it with the code
 * read from the file.
 */
using System;
using System.Xml;
using System.IO;
using Microsoft.Win32;

namespace MCME
{
	public class Reg
	{
		public Reg()
		{
			
		}
		
		/// <summary>
		/// Trial length in days, used by checkTrial; the message texts below state 15 on their own,
		/// so changing this does not update them.
		/// </summary>
		public const int iTRIALPER = 15;
		
		private const string sAPPCODE = "MCME";
		private const string sREGCFG = "reg.xml";
		private const string sREGISTERELEMENT = "register";
		private const string sCODEATT = "code";
		private const string sNAMEATT = "name";		


		public const string sREGISTERMSG1 = "This is an unregistered version of MCME.\n\nThe unregistered version will be fully functional for the first 15 days of use.\nAfter this trial period the server will be disabled.\n\nRegistration of MCME only costs 4.99 GBP and helps support future versions & better support.\n";

		public const string sREGISTERMSG2 = "Please register your copy of MCME.\n\nRegistration only costs 4.99 GBP and helps support future versions.\n";

		public const string sREGISTERMSG3 = "Your trial of this feature has now ended. Please register your copy of MCME to reactivate this feature.\n\nRegistration only costs 4.99 GBP and helps support future versions.\n";

		public const string sREGISTERMSG4 = "This is an unregistered version of MCME.\n\nThe trial of this unregistered version has now expired and the server has been disabled.\n\nRegistration of MCME only costs 4.99 GBP and helps support future versions & better support.\n";

		/// <summary>
		/// Appends the reg.xml file name to a directory path, adding a backslash only when the path
		/// does not already end with one.
		/// </summary>
		public static String getRegFile(String sLocation)
		{
			String sReturn;

			if( sLocation.EndsWith("\\") )
			{
				sReturn = sLocation + sREGCFG;
			}
			else
			{
				sReturn = sLocation + "\\" + sREGCFG;
			}
			
			return sReturn;
		}

		//registry section!
		private const string sREG    = "GSLWS";
		/// <summary>
		/// Both registry values hold DateTime.ToFileTime results stored as decimal strings:
		/// first-run time and time of the last check.
		/// </summary>
		private const string sINITDATE = "mid";
		private const string sAFTERDATE = "mad";
	

		/// <summary>
		/// Returns the whole days of trial left, or 0 once the trial has expired or its data is
		/// inconsistent.
		/// </summary>
		public int checkTrial(String sDir)
		{
			int iTrial=0;
			
			RegistryKey w;
			RegistryKey iwKey;

			RegistryKey kkCurrentUser = Registry.CurrentUser;
			w = kkCurrentUser.OpenSubKey("Software", true);

			iwKey = null;
			
			try
			{
				iwKey = w.OpenSubKey(sREG, true);
			}
			catch(Exception e)
			{
				iwKey = null;
			}

			// The key is missing on first run, so it is created and both times are set to now,
			// giving a full 15-day trial.
			if( iwKey == null )
			{
				try
				{
					System.DateTime mNow = System.DateTime.Now;
					iwKey = w.CreateSubKey( sREG );
					iwKey.SetValue( sINITDATE, mNow.ToFileTime().ToString() );
					iwKey.SetValue( sAFTERDATE, mNow.ToFileTime().ToString() );
					iTrial = iTRIALPER;
				}
				catch(Exception e)
				{
					iTrial = 0;
				}
				
			}
			else
			{
				System.DateTime mNow = System.DateTime.Now;

				try
				{
					Object o = iwKey.GetValue(sINITDATE);
					Object o2 = iwKey.GetValue(sAFTERDATE);

					// A key that exists with neither value is treated like a first run.
					if( o == null && o2 == null )
					{
						iwKey.SetValue( sINITDATE, mNow.ToFileTime().ToString() );
						iwKey.SetValue( sAFTERDATE, mNow.ToFileTime().ToString() );
					}

					System.DateTime mStart = System.DateTime.FromFileTime( Int64.Parse( iwKey.GetValue(sINITDATE).ToString() ) );
					System.DateTime mPrev = System.DateTime.FromFileTime( Int64.Parse( iwKey.GetValue(sAFTERDATE).ToString() ) );

					System.DateTime mExpiry = mStart.AddDays(iTRIALPER);

					// The last-check time is written before the comparisons, so the next call
					// compares against this call's time.
					iwKey.SetValue( sAFTERDATE, mNow.ToFileTime().ToString() );

					// Three checks return 0: the start is later than now, the last check is later
					// than now, or the start is later than the last check; these occur if the
					// clock is set back. Each also moves the start to 1901, so expiry falls in
					// 1901 and later calls fail the expiry check.
					int iResult = mStart.CompareTo(mNow);
					
					if( iResult > 0 )
					{
						iwKey.SetValue( sINITDATE, System.DateTime.Parse("1/1/1901").ToFileTime().ToString() );
						iTrial = 0;
					}
					else
					{
						iResult = mPrev.CompareTo(mNow);

						if( iResult > 0 )
						{
							iwKey.SetValue( sINITDATE, System.DateTime.Parse("1/1/1901").ToFileTime().ToString() );
							iTrial = 0;
						}
						else
						{
							iResult = mStart.CompareTo(mPrev);

							if( iResult > 0 )
							{
								iwKey.SetValue( sINITDATE, System.DateTime.Parse("1/1/1901").ToFileTime().ToString() );
								iTrial = 0;
							}
							else
							{
								iResult = mExpiry.CompareTo(mNow);

								if( iResult < 0 )
								{
									iTrial = 0;
								}
								else
								{
									// Counts from midnight today. Example: start day 1 at 10:00
									// gives expiry day 16 at 10:00; on day 3 at 15:00 the span is
									// 13 days 10 hours, so 13 is returned.
									TimeSpan ts = mExpiry.Subtract(mNow.Date);																		
									iTrial = ts.Days;
								}
							}
						}
					}				
					
				}
				catch(Exception e)
				{
					iwKey.SetValue( sINITDATE, System.DateTime.Parse("1/1/1901").ToFileTime().ToString() );
					iwKey.SetValue( sAFTERDATE, mNow.ToFileTime().ToString() );
					iTrial = 0;
				}
			}


			return iTrial;
		}

		public bool checkRegFile(String sLocation)
		{
			FileInfo fi;
			string file;

			// A path not ending in .xml, in any case, is treated as a directory holding reg.xml.
			if( !sLocation.ToLower().EndsWith(".xml") )
			{
				file = Reg.getRegFile(sLocation);
			}
			else
			{
				file = sLocation;
			}

			fi = new FileInfo(file);

			if( fi.Exists )
			{
				System.IO.Stream oStream;

				try
				{
					oStream = File.OpenRead(file);
                    
					
					try
					{
						bool bSuccess = parseRegFile(oStream);

						return bSuccess;
					}
					finally
					{
						oStream.Close();
						oStream = null;
					}
                 
				}
				catch(System.IO.IOException e)
				{
					System.Console.WriteLine("error occured: " + e.Message);
					return false;
				}
			}

			return false;
		}

		private bool parseRegFile(System.IO.Stream oStream) 
		{
			string sName;
			string sCode;
			XmlTextReader rdr;
			Reg checkReg;

			bool rS = false;
			
			try
			{
				rdr = new XmlTextReader(oStream);
				// No resolver is set, so the reader does not fetch external DTDs or entities.
				rdr.XmlResolver = null;

				// rS is overwritten for each register element, so only the last one in the file
				// decides the result.
				while( rdr.Read() ) 
				{
					XmlNodeType nType = rdr.NodeType;
					if( nType == XmlNodeType.Element && rdr.Name.Equals(sREGISTERELEMENT) )
					{
						// The code attribute is read before the name attribute, because the reader
						// is moved onto one attribute at a time.
						rdr.MoveToAttribute(sCODEATT);
						sCode = rdr.Value;
						
						rdr.MoveToAttribute(sNAMEATT);
						checkReg = new Reg();
						rS = checkReg.checkCodes(rdr.Value, sCode);
					}
				}
            
			}

			catch(XmlException e)
			{
				System.Console.WriteLine("error occured: " + e.Message);
			}

			return rS;

		}


		private bool checkCodes(String sName, String sCode)
		{
			if( makeRegCode(sName, sAPPCODE).Equals(sCode) )
			{
				return true;
			}
			
			return false;
		}


		/// <summary>
		/// The name and the fixed application code each go through the same three mutations, then
		/// appNameMutation merges the two results into the expected registration code.
		/// </summary>
		private string makeRegCode( string sName, string sAppCode )
		{
			string newName;
			string newCode;

			newName = firstMutation(sName);
			newName = secondMutation(newName);
			newName = thirdMutation(newName);

			newCode = firstMutation(sAppCode);
			newCode = secondMutation(newCode);
			newCode = thirdMutation(newCode);
			newName = appNameMutation(newName, newCode);

			return newName;

		}

		private string firstMutation( String sString )
		{
			char[] cString;
			string newString;
			
			int i;
			cString = sString.ToCharArray();

			newString = "";
			// Walks from the last index down to index 1, then upper-cases the result.
			for( i = sString.Length-1 ; i > 0 ; i-- )
			{
				newString = newString + cString[i];
			}

			return newString.ToUpper();
		}

		private string secondMutation( String sString )
		{
			string newString="";

			int i;
			char[] cString;
			
			cString = sString.ToCharArray();

			for( i = 0 ; i < sString.Length ; i++ )
			{
				newString = newString + cString[i].GetHashCode();
			}

			return newString;
		}

		private string thirdMutation( String sString )
		{
			int i;
			char[] cString;
			string newString="";

			cString = sString.ToCharArray();

			// Adds each digit to the next one and multiplies by the position. Example: "123" gives
			// (1+2)*0=0 and (2+3)*1=5, so "05". Every character must be a digit for Int32.Parse.
			for( i = 0 ; i < cString.Length-1 ; i++ )
			{
				newString = newString + ((Int32.Parse(cString[i].ToString())+Int32.Parse(cString[i+1].ToString())) * i);
			}

			return newString;
		}

		private string appNameMutation( String sString, String sAppCode )
		{
			int i,j;
			
			char[] cString;
			char[] cAppString;

			string newString = "";

			cString = sString.ToCharArray();
			cAppString = sAppCode.ToCharArray();

			// For each name digit, adds the digit sum of the whole app code and multiplies by the
			// index. Example: name "12" and app code "34" give (1+7)*0=0 and (2+7)*1=9, so "09".
			for( i = 0 ; i < cString.Length ; i++ )
			{
				int iTot = Int32.Parse(cString[i].ToString());

				for( j = 0 ; j < cAppString.Length ; j++ )
				{
					iTot = iTot + Int32.Parse(cAppString[j].ToString());
				}

				newString = newString + (iTot * i);
			}

			return newString;
		}
	}
}
