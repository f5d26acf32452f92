using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

using UserStore;

namespace UserStore {

	/// <summary>
	/// The extra profile fields start as empty strings, so WriteInfo always has text to write for
	/// each of them.
	/// </summary>
	[System.Serializable]
	public class CUserInfo : CUserData {
		public int		nKind = 0;
		public string	sHint = "";
		public string	sHintValue = "";
		public string	sMyGame = "";
		public string	sSearchMount = "";
		public string	sGameExact = "";
		public string	sMent = "";
	}

	public class CUserOperation : UserOperI {
		private string _sPath = "";
		private bool _bLogin = false;
		private string _sEncPasswd = "PLACEHOLDER_PASSWORD_SALT";
		private CUserInfo _userInfo;

		public void SetPath(string sPath) {
			this._sPath = sPath;
		}

		public string getPath() {
			return(_sPath);
		}

		/// <summary>
		/// Derives 32 bytes from the password with the fixed salt and 10000 rounds and returns them
		/// as Base64, which is always 44 characters; a null password is hashed as an empty one.
		/// </summary>
		private string EncPasswd(string sPasswd) {
			byte[] baSalt = Encoding.UTF8.GetBytes(this._sEncPasswd);
			using (Rfc2898DeriveBytes oKdf = new Rfc2898DeriveBytes(sPasswd ?? "", baSalt, 10000)) {
				byte[] baHash = oKdf.GetBytes(32);
				string sStr = Convert.ToBase64String(baHash);
				return(sStr);
			}
		}

		/// <summary>
		/// Writes each string as a length-prefixed UTF-8 string and nKind as four bytes. ReadInfo
		/// reads them back in exactly this order, so a field added here must be added there at the
		/// same place. The writer is left undisposed, and the caller closes the stream.
		/// </summary>
		private void WriteInfo(System.IO.Stream oIoStream, CUserInfo oInfo) {
			System.IO.BinaryWriter oWriter = new System.IO.BinaryWriter(oIoStream, Encoding.UTF8);
			oWriter.Write(oInfo.sId ?? "");
			oWriter.Write(oInfo.sNick ?? "");
			oWriter.Write(oInfo.sPasswd ?? "");
			oWriter.Write(oInfo.nKind);
			oWriter.Write(oInfo.sHint ?? "");
			oWriter.Write(oInfo.sHintValue ?? "");
			oWriter.Write(oInfo.sMyGame ?? "");
			oWriter.Write(oInfo.sSearchMount ?? "");
			oWriter.Write(oInfo.sGameExact ?? "");
			oWriter.Write(oInfo.sMent ?? "");
			oWriter.Flush();
		}

		private CUserInfo ReadInfo(System.IO.Stream oIoStream) {
			System.IO.BinaryReader oReader = new System.IO.BinaryReader(oIoStream, Encoding.UTF8);
			CUserInfo oInfo = new CUserInfo();
			oInfo.sId = oReader.ReadString();
			oInfo.sNick = oReader.ReadString();
			oInfo.sPasswd = oReader.ReadString();
			oInfo.nKind = oReader.ReadInt32();
			oInfo.sHint = oReader.ReadString();
			oInfo.sHintValue = oReader.ReadString();
			oInfo.sMyGame = oReader.ReadString();
			oInfo.sSearchMount = oReader.ReadString();
			oInfo.sGameExact = oReader.ReadString();
			oInfo.sMent = oReader.ReadString();
			return(oInfo);
		}

		/// <summary>
		/// Returns every line of list.info, each followed by a newline, or an empty string when no
		/// user has been added yet.
		/// </summary>
		override public string GetIdList() {
			string sName = _sPath;
			sName += @"\data\user\list.info";
			if (System.IO.File.Exists(sName) == false) {
				return("");
			}

			System.IO.Stream oIoStream = new System.IO.FileStream(sName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			System.IO.StreamReader oStReader  = new System.IO.StreamReader(oIoStream);
			string sRet = "";
			while(oStReader.Peek() > 0) {
				sRet += oStReader.ReadLine() + "\n";
			}
			oIoStream.Close();
			return(sRet);
		}

		override public CUserInfo GetUserInfo() {
			return(this._userInfo);
		}

		override public bool Add(CUserData oData) {
			CUserInfo oMyData = (CUserInfo)oData;

			string sName = _sPath;
			sName += @"\data";
			if (System.IO.Directory.Exists(sName) == false) {
				System.IO.Directory.CreateDirectory(sName);
			}

			sName += @"\user";
			if (System.IO.Directory.Exists(sName) == false) {
				System.IO.Directory.CreateDirectory(sName);
			}

			string sListName = sName + @"\list.info";
			sName = sName + @"\" + oData.sId;
			if (this.IsFileId(oData.sId) == false || System.IO.File.Exists(sName) == true) {
				return false;
			}

			System.IO.Stream oIoStream = new System.IO.FileStream(sName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
			oMyData.sPasswd = this.EncPasswd(oMyData.sPasswd);
			this.WriteInfo(oIoStream, oMyData);
			oIoStream.Close();

			System.IO.StreamWriter oStWriterList;
			if (System.IO.File.Exists(sListName)) {
				// Passing true appends to the existing list instead of overwriting it.
				oStWriterList = new System.IO.StreamWriter(sListName, true);
			} else {
				oStWriterList = new System.IO.StreamWriter(sListName);
			}
			oStWriterList.WriteLine(oData.sId);
			oStWriterList.Close();
			oIoStream.Close();
			return(true);
		}

		/// <summary>
		/// Returns null for an ID that is not a plain file name or that has no record; otherwise it
		/// returns the record as Add wrote it, with the hashed password.
		/// </summary>
		public CUserData GetInfo(string sId) {
			string sName = this._sPath + @"\data\user\" + sId;
			if (this.IsFileId(sId) == false || System.IO.File.Exists(sName) == false) {
				return(null);
			}

			using (System.IO.Stream oIoStream = new System.IO.FileStream(sName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {
				return(this.ReadInfo(oIoStream));
			}
		}

		// An id names one file in the user folder, so it holds no folder separator and is not "..".
		private bool IsFileId(string sId) {
			// For example "kim" passes, while "a\b" fails on the separator and "../kim" fails on
			// the slash.
			return(sId.IndexOfAny(new char[] { '\\', '/' }) < 0 && sId != "..");
		}

		override public bool IsLogin() {
			return(_bLogin);
		}

		/// <summary>
		/// An empty ID fails at once. Otherwise the typed password is hashed and compared with the
		/// stored hash. Any failure, an unknown ID included, logs out whoever was logged in.
		/// </summary>
		override public bool Login(CUserData oData) {
			if (oData.sId == "") {
				return (false);
			}

			CUserInfo oRet = (CUserInfo)this.GetInfo(oData.sId);
			if (oRet != null && this.SameHash(this.EncPasswd(oData.sPasswd), oRet.sPasswd)) {
				this._bLogin = true;
				this._userInfo = oRet;
				return(true);
			}

			this._bLogin = false;
			this._userInfo = null;
			return(false);
		}

		override public void Logout() {
			this._bLogin = false;
			this._userInfo = null;
		}

		/// <summary>
		/// Compares every byte of the shorter string and folds in the length difference, so the
		/// result is zero only for equal lengths with all bytes equal. For example, "ab" against
		/// "abc" gives 2 XOR 3 = 1 and fails, even though the shared bytes match.
		/// </summary>
		private bool SameHash(string sLeft, string sRight) {
			byte[] baLeft = Encoding.UTF8.GetBytes(sLeft ?? "");
			byte[] baRight = Encoding.UTF8.GetBytes(sRight ?? "");
			int nDiff = baLeft.Length ^ baRight.Length;
			for (int i = 0; i < baLeft.Length && i < baRight.Length; i++) {
				nDiff |= baLeft[i] ^ baRight[i];
			}
			return(nDiff == 0);
		}

		override public bool Del(string sId) {
			return(true);
		}

		override public bool Edit(CUserData oData) {
			return(true);
		}

	}
}
