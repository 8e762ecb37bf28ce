using UnityEngine;

public class PMTesterGUI : MonoBehaviour {
	//Singleton
	private static PMTesterGUI instance;
	public static PMTesterGUI Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(PMTesterGUI)) as PMTesterGUI;

			return instance;
		}
	}

	public void ClearAllPrefs()
	{
		PlayerPrefs.DeleteAll();
	}
}
