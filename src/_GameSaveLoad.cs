using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using UnityEngine;

public class _GameSaveLoad : MonoBehaviour 
{
	private bool _ShouldSave = false;
	private bool _ShouldLoad = false;
	private bool _SwitchSave = false;
	private bool _SwitchLoad = false;
	
	public string _FileName;
	/// <summary>
	/// Joined with "/", a separator on every platform that Unity runs on; Start and the directory methods set this again with the same value.
	/// </summary>
	private string _FileLocation = Application.dataPath + "/SaveFiles";
	
	public UserData myData;
	
	private string _PlayerName;
	
	private string _data;
	
	static private _GameSaveLoad instance = null;

	static public _GameSaveLoad Instance
	{
		get{
			if(instance == null)
			{
				// Lazy singleton: if no instance exists yet, the prefab is loaded from Resources
				// and kept across scene loads.
				GameObject gameSave = Instantiate(Resources.Load("GameSavePrefab")) as GameObject;
				_GameSaveLoad gameSaveScript = gameSave.GetComponent<_GameSaveLoad>();
				
				if(gameSaveScript == null)
				{
					Debug.LogError("GameSavePrefab does not contain a _GameSaveLoad script. Please add and configure.");
				}
				
				instance = gameSaveScript;
				gameSave.name = "GameSave";
				DontDestroyOnLoad(gameSave);
			}
			
			return instance;
		}
	}
	

	// Use this for initialization
	public void Awake () 
	{
		// Awake takes over the instance, so a copy already placed in the scene wins over the
		// prefab.
		instance = this;
		myData = new UserData();
	}
	
	void Start () 
	{
		CheckDirectory();
		
		//Define save location
		 _FileLocation = Application.dataPath + "/SaveFiles";

		myData = new UserData();
	}
	
	// Update is called once per frame
	void Update () 
	{
			
	}
	
	public void SaveGame()
	{
		_data = SerializeObject(myData);
		CreateXML();
	}
	
	private string UTF8ByteArrayToString(byte[] characters) 
	{     
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString); 
	}
	 
	private byte[] StringToUTF8ByteArray(string pXmlString) 
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
	
	private string SerializeObject(object pObject) 
	{
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		// The serializer is typed to UserData, so only UserData objects can be passed in.
		XmlSerializer xs = new XmlSerializer(typeof(UserData));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
	    return XmlizedString;
	}
	
	private object DeserializeObject(string pXmlizedString) 
	{
		XmlSerializer xs = new XmlSerializer(typeof(UserData));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		return xs.Deserialize(memoryStream);
	}
	
	void CreateXML()
	{
		FileInfo _fileInfo = new FileInfo(_FileLocation
		                                  + "/" +
		                                  _FileName);
		StreamWriter _writer;

		// An existing file is deleted before writing, so each save fully replaces the old file.
		if(!_fileInfo.Exists)
		{
			_writer = _fileInfo.CreateText();
			
		}
		//If it didn't exist, create a new file and Deletes it if it does
		//then creates a new one
		else
		{
			_fileInfo.Delete();
			_writer = _fileInfo.CreateText();
		}

		_writer.Write(_data);			//Write the Serialized data string
		_writer.Close();
		
		Debug.Log("File written.");
	}
	
	public void CheckDirectory()
	{
		if (Directory.Exists(Application.dataPath + "/SaveFiles")) 
		{
			return;
		}
		
		string path = System.IO.Path.Combine(Application.dataPath, "SaveFiles");
		Directory.CreateDirectory(path);
	}
	
	public int CountSaveFiles()
	{
		CheckDirectory();
		
		//Define save location
		 _FileLocation = Application.dataPath + "/SaveFiles";
		
		DirectoryInfo dir = new DirectoryInfo(_FileLocation);
		// Only .xml files are counted, and other files in the folder are ignored.
		int fileCount = dir.GetFiles("*.xml").Length;
		
		Debug.Log("Number of save files " + fileCount);
		return fileCount;
	}
	
	public UserData[] CreateSaveFileList()
	{
		CheckDirectory();
		
		//Define save location
		 _FileLocation = Application.dataPath + "/SaveFiles";
		
		UserData[] myUserData;
		DirectoryInfo dir = new DirectoryInfo(_FileLocation);
		FileInfo[] info = dir.GetFiles("*.xml");
		string[] files = new string[info.Length]; //Getting Text files
		for(int j = 0; j < info.Length; j++)
		{
			files[j] = info[j].Name;
		}		
		
		string temp = string.Empty;
		
		if(files.Length > 0)
		{
			myUserData = new UserData[files.Length];
		}
		
		else
		{
			// With no files the array still holds one element, which is null.
			myUserData = new UserData[1];
		}
		
		// Array slots follow the file order in the folder, so a null slot means that file was not
		// read.
		for(int i = 0; i < files.Length; i++)
		{
			//Check whether the file is a Super Heights save file
			if (TestSaveFile(files[i]))
			{
				StreamReader sr = File.OpenText(_FileLocation + "/" + files[i]);			//Read the file and store it as a string
		
				temp = sr.ReadToEnd();
		
				sr.Close();
			
				myUserData[i] = (UserData)DeserializeObject(temp);
			}
			
			//Wrong file found, exit for loop and spit out error to debugger
			else
			{
				// Setting i to the length ends the loop, so files after a bad one are left unread
				// and their slots stay null.
				i = files.Length;
				Debug.LogError("Found file that is not a Super Heights save file, remove from \'SaveFiles\' directory and try to load again.");
			}
		}


		return myUserData;
	}
	
	public void SetSaveFileName(string playerName)
	{
		_PlayerName = playerName;
		// The player name is used as the file name, so two players with the same name share one
		// save file.
		_FileName = _PlayerName + ".xml";
	}
	
	public bool TestSaveFile(string fileName)
	{
		Debug.Log(_FileLocation + "/" + fileName);
		StreamReader sr = File.OpenText(_FileLocation + "/" + fileName);			//Read the file and store it as a string
		
		string temp = sr.ReadToEnd();
		
		sr.Close();
		
		// A file counts as a save only if its text contains this marker, so the marker has to be
		// written inside the saved data.
		bool retVal = temp.Contains("Super Heights Save File");
		
		if(retVal)
		{
			Debug.Log("File: " + fileName + " is a Super Heights Save File");
		}
		
		else
		{
			Debug.Log("File: " + fileName + " is NOT a Super Heights Save File");
		}
		
		return retVal;
	}
	
	public bool LoadXML()
	{
		// If the read or the parse fails, the error is logged, myData keeps its previous value and
		// false is returned.
		try
		{	
			StreamReader sr = File.OpenText(_FileLocation + "/" + _FileName);			//Read the file and store it as a string
		
			string temp = sr.ReadToEnd();
		
			sr.Close();
		
			myData = (UserData)DeserializeObject(temp);						//Deserialize the string and store it in the custom data type
		}
		
		catch
		{
			Debug.Log("Filename: " + _FileName);
			Debug.Log("Userdata name: " + myData._iUser.name);
			return false;
		}
		
	
		return true;
	}
}
