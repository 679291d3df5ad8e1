using UnityEngine;
using System.IO;

/// <summary>
/// The player's save data, loaded on first use; the first run makes a new GUID and a name from another.
/// </summary>
public class DataManager
{
	public string MyName;

	public string Guid;

	public static DataManager saveData = Load();

	static string FilePath(){
		return Path.Combine(Application.persistentDataPath, "save.txt");
	}

	static DataManager Load(){
		var data = new DataManager();
		if(File.Exists(FilePath())){
			var lines = File.ReadAllLines(FilePath());
			data.MyName = lines[0];
			data.Guid = lines[1];
		} else {
			data.MyName = MakeGUID.Make().guid.Replace("-","");
			data.Guid = MakeGUID.Make().guid;
		}
		return data;
	}

	public static void Save(){
		File.WriteAllLines(FilePath(), new string[]{ saveData.MyName, saveData.Guid });
	}
}
