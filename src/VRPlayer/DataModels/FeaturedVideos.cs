/*
 * JSON model for one category's page of videos; JsonUtility fills results with FeaturedVideoMedia
 * objects whose sources still need InitJsonConvertDefaultSource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VRPlayer.DataModels
{
	[Serializable]
	public class FeaturedVideos
	{	
		public string count;
		public string next;
		public string previous;

		public List<FeaturedVideoMedia> results;
		public static FeaturedVideos CreateFromJSON(string jsonString)
		{
			return  JsonUtility.FromJson<FeaturedVideos> (jsonString);
		}
	}
}
