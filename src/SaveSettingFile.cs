/*
 * Thin wrapper over PlayerPrefs that stores ints, floats and strings by key. The fileName argument
 * is ignored, so every instance shares one store.
 */
using UnityEngine;

public	class SaveSettingFile
{
		public SaveSettingFile (string fileName)
		{
		}

		public	void Save (string Key, int value)
		{
				PlayerPrefs.SetInt (Key, value);
		}

		public	void Save (string Key, float value)
		{
				PlayerPrefs.SetFloat (Key, value);
		}

		public	void Save (string Key, string value)
		{
				PlayerPrefs.SetString (Key, value);
		}

		// 値があるかどうか。
		public	bool HasKey (string Key)
		{
				return PlayerPrefs.HasKey (Key);
		}

		public	void Flush ()
		{
				// Writes pending PlayerPrefs changes now instead of waiting for a normal
				// application quit.
				PlayerPrefs.Save ();
		}

		public	int Load (string Key, int defaultValue)
		{
				return PlayerPrefs.GetInt (Key, defaultValue);
		}

		public	float Load (string Key, float defaultValue)
		{
				return PlayerPrefs.GetFloat (Key, defaultValue);
		}

		public	string Load (string Key, string defaultValue)
		{
				return PlayerPrefs.GetString (Key, defaultValue);
		}
	

		public	void ResetSave ()
		{
				// Removes every PlayerPrefs key, including keys written outside this class.
				PlayerPrefs.DeleteAll ();
		}
}
