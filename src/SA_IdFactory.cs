/*
 * Static helpers that produce persistent sequential ids and random 8-character strings.
 */
using UnityEngine;
using System;
using System.Linq;

public class SA_IdFactory  {

	private const string PP_ID_KEY = "SA_IdFactory_Key";



	public static int NextId {
		get {
			// The counter persists in PlayerPrefs: the first call stores and returns 1, and the
			// next reads 1 and returns 2.
			int Id = 1;
			
			if(PlayerPrefs.HasKey(PP_ID_KEY)) {
				Id = PlayerPrefs.GetInt(PP_ID_KEY);
				Id++;
			} 
			
			PlayerPrefs.SetInt(PP_ID_KEY, Id);
			return Id;
		}
	}

	private static readonly System.Random random = new System.Random();

	public static string RandomString {
		get {

			var chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			// Draws each of the 8 characters independently from the 36 letters and digits.
			var result = new string(Enumerable.Repeat(chars, 8).Select(s =>  s[random.Next(s.Length)]).ToArray());

			return result;
		}
	}
}
