/*
 * JSON model for the category list response: JsonUtility fills the public fields by name, and
 * results holds one FeaturedCategory with its id and name per category.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VRPlayer.DataModels
{
	[Serializable]
	public class FeaturedCategories
	{	
		public string count;
		public string next;
		public string previous;

		public List<FeaturedCategory> results;

		public static FeaturedCategories CreateFromJSON(string jsonString)
		{
			return JsonUtility.FromJson<FeaturedCategories> (jsonString);
		}
	}

	[Serializable]
	public class FeaturedCategory
	{
		public string id;
		public string name;

		public override string ToString() {
			return string.Format ("[FeaturedCategory: id={0}, name={1}]", id, name);
		}

	}
}
