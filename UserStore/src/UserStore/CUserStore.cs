/// <summary>
/// Cs user store.
/// </summary>
namespace UserStore {
	/// <summary>
	/// Serializable, with every field starting as an empty string rather than null.
	/// </summary>
	[System.Serializable]
	public class CUserData {
		public string sId = "";
		public string sNick = "";
		public string sPasswd = "";
	}

	/// <summary>
	/// Abstract user operations: Login takes a full CUserData, Del takes only an id, and GetIdList
	/// returns a single string rather than a collection.
	/// </summary>
	public abstract class UserOperI {
		public abstract bool IsLogin();
		public abstract bool Login(CUserData oData);
		public abstract bool Add(CUserData oData);
		public abstract bool Del(string sId);
		public abstract bool Edit(CUserData oData);
		public abstract CUserInfo GetUserInfo();
		public abstract void Logout();
		public abstract string GetIdList();
	};
}
