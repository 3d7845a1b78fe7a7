/*
 * Declares an internal class that holds only an empty constructor.
 */
using UnityEngine;

internal class MobageInternal
{
	public MobageInternal()
	{
	}
}
