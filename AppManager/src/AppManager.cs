using UserStore;

namespace AppManager
{
	public class VER_SELRALIX
	{
		public string _Main = "";
		public string _Sub = "";
		public string _option = "";
	}

	public class ObnoVik
	{
		private string _sPath;
		private CUserOperation _oUserOper;

		public ObnoVik ()
		{
			_sPath = "";
			// Each instance has its own user store, made on first use.
			_oUserOper = null;
		}


		public CUserOperation GetUserOper()
		{
			// The store's path follows the latest SetPath.
			if(null == _oUserOper)
			{
				_oUserOper = new CUserOperation();
			}
			_oUserOper.SetPath(_sPath);
			return _oUserOper;
		}

		public void SetPath(string sPath){_sPath = sPath;}

		public string GetPath(){return _sPath;}

		public VER_SELRALIX GetVersion()
		{
			return null;
		}

		public void CheckUpdate()
		{
		}
	}
}
