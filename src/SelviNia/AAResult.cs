/*
 * A call's outcome as named values, such as Status and Error, for DrabeRaDelegate callbacks.
 */
using System.Collections.Generic;

namespace SelviNia{
	public delegate void DrabeRaDelegate(AAResult result);

	public class AAResult{
		public Dictionary<string, object> value = new Dictionary<string, object>();

		public AAResult(){
		}
	}
}
