/*
 * Typed read and write helpers over a Hashtable whose values are kept as strings. Each setter
 * stores the ToString text, and each getter parses it back, falling back to the caller's default
 * and logging when the key is absent or the text does not parse.
 */
using UnityEngine;
using System.Collections;

public static class HashtableExtension
{
	//Float
	public static float GetFloat(this Hashtable hashtable, string key, float defaultValue)
	{
		if (hashtable[key] != null)
		{	
			float attributeValue;
			// This parse and SetFloat's ToString both follow the current culture, so text written
			// under one decimal separator can fail to parse under another and yield the default.
			bool foundValue = float.TryParse(hashtable[key] as string, out attributeValue);

			if (!foundValue)
			{
				Debug.LogWarning("Float key failed to parse: " + key);
				return defaultValue;
			}

			return attributeValue;
		}
		else
		{
			Debug.LogWarning("Float key not found in hashtable: " + key);
			return defaultValue;
		}
	}

	public static void SetFloat(this Hashtable hashtable, string key, float value)
	{
		hashtable[key] = value.ToString();
	}

	//Int
	public static int GetInt(this Hashtable hashtable, string key, int defaultValue)
	{
		if (hashtable[key] != null)
		{	
			int attributeValue;
			// A value stored as a boxed number rather than text is null after the cast, so
			// TryParse fails and the default is returned.
			bool foundValue = int.TryParse(hashtable[key] as string, out attributeValue);
			
			if (!foundValue)
			{
				Debug.LogWarning("Int key failed to parse: " + key);
				return defaultValue;
			}
			
			return attributeValue;
		}
		else
		{
			Debug.LogWarning("Int key not found in hashtable: " + key);
			return defaultValue;
		}
	}

	public static void SetInt(this Hashtable hashtable, string key, int value)
	{
		hashtable[key] = value.ToString();
	}

	//Bool
	public static bool GetBool(this Hashtable hashtable, string key, bool defaultValue)
	{
		if (hashtable[key] != null)
		{	
			bool attributeValue;
			bool foundValue = bool.TryParse(hashtable[key] as string, out attributeValue);
			
			if (!foundValue)
			{
				Debug.LogWarning("Bool key failed to parse: " + key);
				return defaultValue;
			}
			
			return attributeValue;
		}
		else
		{
			Debug.LogWarning("Bool key not found in hashtable: " + key);
			return defaultValue;
		}
	}

	public static void SetBool(this Hashtable hashtable, string key, bool value)
	{
		hashtable[key] = value.ToString ();
	}

	//String
	public static string GetString(this Hashtable hashtable, string key, string defaultValue)
	{
		if (hashtable[key] != null)
		{
			// A present but non-string value returns null after the warning, not the default.
			string attributeValue = hashtable[key] as string;

			if (attributeValue == null)
			{
				Debug.LogWarning("String key failed to parse: " + key);
			}

			return attributeValue;
		}
		else
		{
			// A missing string key is logged at the plain level, unlike the warnings for the other
			// types.
			Debug.Log("String key not found in hashtable: " + key);
			return defaultValue;
		}
	}

	public static void SetString(this Hashtable hashtable, string key, string value)
	{
		hashtable[key] = value;
	}

	//Enum
	public static System.Enum GetEnum(this Hashtable hashtable, string key, System.Enum defaultValue)
	{
		if (hashtable[key] != null)
		{	
			string attributeValue = hashtable[key] as string;

			if (attributeValue != null)
			{
				// defaultValue supplies the enum type, so it must not be null; a name outside that
				// enum makes Enum.Parse throw instead of falling back.
				return System.Enum.Parse(defaultValue.GetType(), attributeValue) as System.Enum;
			}
			else
			{
				Debug.LogWarning("Enum key failed to parse: " + attributeValue);		
			}
		}
		else	
		{
			Debug.LogWarning("Enum key not found in hashtable: " + key);			
		}

		return defaultValue;
	}

	public static void SetEnum(this Hashtable hashtable, string key, System.Enum value)
	{
		hashtable[key] = value.ToString();
	}
}
