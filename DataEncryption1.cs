/*
 * Encodes short strings by substitution. Each DataEncryptionPackage maps each listed original to a
 * distinct random two-character code, and the static DataEncryption helpers pick a package by
 * codeName and apply it per character. Encoding shifts each character's code by its position and
 * wraps four pad characters on each end; decoding strips the pads and reverses the shift.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System.Security.Cryptography;
using Random = UnityEngine.Random;

[Serializable]
public class DataEncryptionPackage
//数据加密包
{
	public string codeName = string.Empty;

	public List<string> originals;
	public List<string> encryptions;

	public DataEncryptionPackage(string name, string[] addOriginal)
	{
		codeName = name;
		string randomStringList = "0123456789qwertyuiopasdfghjklzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM";
		originals = new List<string>();
		encryptions = new List<string>();
		for(int i = 0; i < addOriginal.Length; i ++)
		{
			originals.Add(addOriginal[i]);
		}
		for(int i = 0; i < addOriginal.Length; i ++)
		{
			encryptions.Add(AddRandomValue(i, randomStringList));
		}
	}

	public string Encryption(string original, int offset)
	{
		for(int i = 0; i < originals.Count; i ++)
		{
			if(originals[i] == original)
			{
				while(i + offset >= encryptions.Count) offset -= encryptions.Count;
				// The shift wraps: with 10 originals, the original at index 7 in position 5 gives
				// 12, which becomes index 2.
				return encryptions[i + offset];
			}
		}
		// A character with no matching original adds nothing to the output.
		return string.Empty;
	}

	public string Decode(string encryption, int offset)
	{
		for(int i = 0; i < encryptions.Count; i ++)
		{
			if(encryptions[i] == encryption)
			{
				while(i - offset < 0) offset -= encryptions.Count;
				// Reverses the shift: a code at index 2 with offset 5 gives -3, so offset becomes
				// -5 and index 7 is returned.
				return originals[i - offset];
			}
		}
		return string.Empty;
	}

	private string AddRandomValue(int i, string randomStringList)
	{
		string randomString = string.Empty;
		// Two characters from the 62-symbol list; a pair already in use causes a fresh draw.
		randomString += randomStringList[Random.Range(0, randomStringList.Length)];
		randomString += randomStringList[Random.Range(0, randomStringList.Length)];
		for(int j = 0; j < encryptions.Count; j ++)
		{
			if(encryptions[j] == randomString)//修正重复的加密
			{
				return AddRandomValue(i, randomStringList);
			}
		}
		return randomString;
	}
}

public class DataEncryption : MonoBehaviour
{
	public static List<DataEncryptionPackage> dataEncryptionPackages;
	public List<DataEncryptionPackage> _dataEncryptionPackages = new List<DataEncryptionPackage>();

	private void Awake()
	{
		dataEncryptionPackages = _dataEncryptionPackages;
	}

	public static string Encryption(int info, string codeName)
	{
		return Encryption(info.ToString(), codeName);
	}

	public static string Encryption(string info, string codeName)
	{
		if(info.Length >= 1)
		{
			return TransformationReinforce(info, GetCode(codeName), true);
		}
		return string.Empty;
	}

	public static string Decode(string info, string codeName)
	{
		// Valid input has even length because every code and pad is two characters.
		if(info.Length >= 2 && info.Length % 2 == 0)
		{
			return TransformationReinforce(info, GetCode(codeName), false);
		}
		return string.Empty;
	}

	private static DataEncryptionPackage GetCode(string codeName)
	{
		for(int i = 0; i < dataEncryptionPackages.Count; i ++)
		{
			if(dataEncryptionPackages[i].codeName == codeName)
			{
				return dataEncryptionPackages[i];
			}
		}
		return null;
	}

	private static string TransformationReinforce(string str, DataEncryptionPackage codes, bool is_Encryption)
	{
		string own = string.Empty;
		if(is_Encryption)
		{
			for(int i = 0; i < str.Length; i ++)
			{
				own += codes.Encryption(str[i].ToString(), i);
			}
			// The pads are whole codes from the same package, two before and two after, so
			// decoding drops exactly four characters from each end.
			own = own.Insert(0, codes.encryptions[Random.Range(0, codes.encryptions.Count)] + string.Empty + codes.encryptions[Random.Range(0, codes.encryptions.Count)]);
			own = own.Insert(own.Length, codes.encryptions[Random.Range(0, codes.encryptions.Count)] + string.Empty + codes.encryptions[Random.Range(0, codes.encryptions.Count)]);
			return own;
		}
		else
		{
			// Input of 8 characters or fewer, which is only pads, gives an empty string.
			if(str.Length > 8)
			{
				str = str.Remove(0, 4);
				str = str.Remove(str.Length - 4);
				int offsetIndex = 0;
				if(str.Length % 2 == 0)
				{
					for(int i = 0; i < str.Length; i += 2)
					{
						own += codes.Decode(str.Substring(i, 2), offsetIndex);
						offsetIndex ++;
					}
				}
				else
				{
					return string.Empty;
				}
				return own;
			}
		}
		return string.Empty;
	}
}
