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
		private static CUserOperation _oUserOper;

		public ObnoVik ()
		{
			_sPath = "";
			// Static field: every new instance drops the shared object.
			_oUserOper = null;
		}


		public CUserOperation GetUserOper()
		{
			// Filename is bound only on first creation; later SetPath calls don't reach the
			// existing object.
			if(null == _oUserOper)
			{
				_oUserOper = new CUserOperation();
				_oUserOper.SetFilename(_sPath);
			}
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
