/*
 * Holds one save record, a name and a data string, for XML serialization.
 */
using System.Xml.Serialization;

public class UserData 
{
	public struct SaveFile
	{
		public string name;
		public string dataString;
	}
	
	public SaveFile _iUser;
}
