/*
 * Left and Right index from zero, Count is two, and Center is -1.
 */
using UnityEngine;

namespace TALRIRIX
{
	public enum Eyes
	{
		Center = -1,
		Left = 0,
		Right = 1,
		Count = 2
	}
}
