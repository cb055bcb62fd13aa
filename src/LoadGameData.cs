using UnityEngine;
using System.IO;

/// <summary>
/// Reads and writes BalthazarData as JSON in "balthazar.s" relative to the working directory.
/// </summary>
public class LoadGameData : MonoBehaviour {

	public BalthazarData b;


	public void Awake() {
		b = new BalthazarData();
	}

	public void load() {
		// FileMode.Open throws when the file does not exist.
		Stream s = new FileStream("balthazar.s",
                                   FileMode.Open,
                                   FileAccess.Read,
                                   FileShare.Read);
		StreamReader r = new StreamReader(s);
	    // The loaded object replaces the one created in Awake; the file is closed even when
	    // its contents do not parse.
	    try {
	        b = JsonUtility.FromJson<BalthazarData>(r.ReadToEnd());
	    } finally {
	        r.Close();
	    }
    }

    public void save() {
		Stream s = new FileStream("balthazar.s",
                                   FileMode.Create,
                                   FileAccess.Write, FileShare.None);
		StreamWriter w = new StreamWriter(s);
	    w.Write(JsonUtility.ToJson(b));
        w.Close();
    }
}
