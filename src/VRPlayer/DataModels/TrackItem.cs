/*
 * An immutable pair of a track index and its text description, built from a Java list of track
 * info objects reached through Unity's AndroidJavaObject calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VRPlayer.DataModels
{
    public class TrackItem
    {
        public TrackItem(int index, string infoInline)
        {
            Index = index;
            InfoInline = infoInline;
        }

        /// <summary>
        /// The index as reported by getIndex, not the position in the list.
        /// </summary>
        public int Index { get; private set; }

        public string InfoInline { get; private set; }

        public override string ToString()
        {
            return string.Format("[TrackItem: Index={0}, InfoInline={1}]", Index, InfoInline);
        }

        /// <summary>
        /// Generate an array of TrackItem from an Android System Track Info object
        /// </summary>
        /// <param name="trackInfoList">track object</param>
        /// <returns></returns>
        public static TrackItem[] CreateFromAndroidJavaObject(AndroidJavaObject trackInfoList)
        {
            int trackCount = trackInfoList.Call<int>("size");
            List<TrackItem> trackArray = new List<TrackItem>();

            // Calls size, then get(i), getIndex and getInfoInline on each element through JNI; an
            // empty Java list gives an empty array, and the array keeps the list's order.
            for (int i = 0; i < trackCount; i++)
            {
                AndroidJavaObject trackInfo = trackInfoList.Call<AndroidJavaObject>("get", i);
                int index = trackInfo.Call<int>("getIndex");
                string infoInline = trackInfo.Call<string>("getInfoInline");
                TrackItem track = new TrackItem(index, infoInline);
                trackArray.Add(track);
            }

            return trackArray.ToArray();
        }       
    }
}
