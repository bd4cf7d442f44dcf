using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Arrays are stored as one string joined with '|' (or '\n' for strings); for example {1,2,3}
/// becomes "1|2|3".
/// </summary>
public static class PlayerPrefsX {
	public static bool SetVector3(string key, Vector3 vector) {
		return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
	}
	public static Vector3 GetVector3(string key) {
		float[] floatArray = GetFloatArray(key);
		// A missing key gives an empty array, so this returns zero instead of throwing.
		if (floatArray.Length < 3) {
			return Vector3.zero;
		} else {
			return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
		}
	}
	public static bool SetBoolArray(string key, params bool[] boolArray) {
		// Empty arrays are never written, so an existing key always holds at least one element.
		if (boolArray.Length == 0) return false;
		
		var stringBuilder = new StringBuilder();
		for (int boolIndex = 0; boolIndex < boolArray.Length - 1; boolIndex++) {
			stringBuilder.Append(boolArray[boolIndex]).Append('|');
		}
		stringBuilder.Append(boolArray[boolArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		} catch (Exception) {
			return false;
		}
		
		return true;
    }
	public static bool[] GetBoolArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			// Values are stored as "True"/"False", which Convert.ToBoolean reads back.
			string[] stringArray = PlayerPrefs.GetString(key).Split('|');
			var valueArray = new bool[stringArray.Length];
			for (int stringIndex = 0; stringIndex < stringArray.Length; stringIndex++) {
				valueArray[stringIndex] = Convert.ToBoolean(stringArray[stringIndex]);
			}
			return valueArray;
		}
		return new bool[0];
	}
	/// <summary>
	/// The default array is built only when the key is absent; a stored array of any length is
	/// returned as is.
	/// </summary>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetBoolArray(key);
		}
		var boolArray = new bool[defaultSize];
		for(int index = 0; index < defaultSize; index++) {
			boolArray[index] = defaultValue;
		}
		return boolArray;
	}
	public static bool SetIntArray(string key, params int[] intArray) {
		if (intArray.Length == 0) return false;
		
		var stringBuilder = new StringBuilder();
		for (int intIndex = 0; intIndex < intArray.Length - 1; intIndex++) {
			stringBuilder.Append(intArray[intIndex]).Append('|');
		}
		stringBuilder.Append(intArray[intArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		} catch (Exception) {
			return false;
		}
		
		return true;
    }
	public static int[] GetIntArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split('|');
			var valueArray = new int[stringArray.Length];
			for (int stringIndex = 0; stringIndex < stringArray.Length; stringIndex++) {
				valueArray[stringIndex] = Convert.ToInt32(stringArray[stringIndex]);
			}
			return valueArray;
		}
		return new int[0];
	}
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetIntArray(key);
		}
		var intArray = new int[defaultSize];
		for(int index = 0; index < defaultSize; index++) {
			intArray[index] = defaultValue;
		}
		return intArray;
	}
	public static bool SetFloatArray(string key, params float[] floatArray) {
		if (floatArray.Length == 0) return false;
		
		var stringBuilder = new StringBuilder();
		for (int floatIndex = 0; floatIndex < floatArray.Length - 1; floatIndex++) {
			// Floats are formatted with the current culture; a culture using ',' as the decimal
			// mark writes "1,5" which Convert.ToSingle reads back only under that same culture.
			stringBuilder.Append(floatArray[floatIndex]).Append('|');
		}
		stringBuilder.Append(floatArray[floatArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		} catch (Exception) {
			return false;
		}
		
		return true;
    }
	public static float[] GetFloatArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split('|');
			var valueArray = new float[stringArray.Length];
			for (int stringIndex = 0; stringIndex < stringArray.Length; stringIndex++) {
				valueArray[stringIndex] = Convert.ToSingle(stringArray[stringIndex]);
			}
			return valueArray;
		}
		return new float[0];
	}
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetFloatArray(key);
		}
		var floatArray = new float[defaultSize];
		for(int index = 0; index < defaultSize; index++) {
			floatArray[index] = defaultValue;
		}
		return floatArray;
	}
	/// <summary>
	/// Elements that contain the separator are split apart again on read, so the count can change.
	/// </summary>
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		if (stringArray.Length == 0) return false;
		
		try {
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		} catch (Exception) {
			return false;
		}
		
		return true;
	}
	public static bool SetStringArray(string key, params string[] stringArray) {
		if (!SetStringArray(key, '\n', stringArray)) return false;
		return true;
	}
	public static string[] GetStringArray(string key, char separator) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		return new string[0];
	}
	public static string[] GetStringArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split('\n');
		}
		return new string[0];
	}
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) { 
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		var stringArray = new string[defaultSize];
		for(int index = 0; index < defaultSize; index++) {
			stringArray[index] = defaultValue;
		}
		return stringArray;
	}
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}
}
