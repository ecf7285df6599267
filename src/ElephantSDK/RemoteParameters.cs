/*
 * Serializable holder of two string lists, named keys and values.
 */
using System.Collections.Generic;

namespace ElephantSDK
{
		[System.Serializable]
	class RemoteParameters
	{
		public List<string> keys;
		public List<string> values;
	}
}
