/*
 * Holds a version string, empty by default, in a ScriptableObject whose private constructor blocks
 * direct use of new.
 */
using UnityEngine;

namespace Build.Runtime
{

	//--------------------------------------------------------------------
	/// <summary>
	/// Make Projectのメタ情報（自動生成）
	/// </summary>
    public sealed class Metadata : ScriptableObject
	{
		public string version = string.Empty;

		private Metadata() {
		}

    }
}
