/*
 * Defines an id-and-password record and an abstract contract to add, delete or edit such records,
 * each returning a bool.
 */
namespace DicStore {
	public class CDicData {
		public string sId;
		public string sPasswd;
	}

	public abstract class DicOperI {
		public abstract bool Add(CDicData oData);
		public abstract bool Del(string sId);
		public abstract bool Edit(CDicData oData);
	};
}
