namespace SelviNia{
	public class StringUtil{
		public StringUtil(){
		}
		
		// Appends value after the separator, or gives value alone when there is nothing yet.
		public static string appendString(string original, string value, string separator){
			if (string.IsNullOrEmpty(original)){
				return value;
			}
			return original + separator + value;
		}
	}
}
