/*
 * A MonoBehaviour that records in startTime the moment its instance is constructed and does
 * nothing per frame.
 */
using System;
using UnityEngine;
using VRPlayer.DataModels;

namespace VRPlayer.Example
{
	public class PluginPerformanceTest : MonoBehaviour
	{
		DateTime startTime = DateTime.Now;

		private void Start ()
		{
		}

		private void Update ()
		{
		}
	}
}
