using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE {
	public class RateUsManager : MonoBehaviour
	{
		public bool isAmazon ;
		public string iD_iOS= "123";
		public string bundleIdAndroid ="YOUR_ANDROID_BUNDLE_ID";

		public string amazonID = "YOUR_AMAZON_APP_ID";

		public GameObject buttonRateUs;
		public GameObject buttonWriteUs;
		public Button closeRateUs;
		public GameObject panel;

		public float numberOfStarsToAcceptReview = 3.5f;
		public string email = "support@studio.example";
		public string subject = "My Subject";
		public string body = "My Body\r\nFull of non-escaped chars";

		static RateUsManager self;

		static bool playerRatedUs;

	    public string url_ios
	    {
		    get { return "https://itunes.apple.com/us/app/id"+iD_iOS; }
	    }
	    public string url_android
	    {
		    get { return "https://play.google.com/store/apps/details?id=" +bundleIdAndroid ; }
	    }
	    public string url_amazon{
	    	get{ return "https://www.amazon.fr/dp/"+amazonID; }
	    }
		
		public string URL_STORE
		{
		    get
		    {
			    string store = string.Empty;
			    
			    #if (UNITY_IPHONE || UNITY_TVOS)
			    store = url_ios;
			    #else
			    store= url_android;
			    #endif
			    
			    if(isAmazon){ store= url_amazon; }
				return store;
			}
		}

	    public static bool PlayerRatedUs
	    {
		    get { return playerRatedUs; }
	    }

		const string RATE_US = "RateUs";

		void CheckPlayerRatedUs()
		{
			playerRatedUs = PlayerPrefs.GetInt(RATE_US, 0) == 1;

			buttonRateUs.gameObject.GetComponent<Button>().onClick.AddListener(() => {
				SavePlayerRateUs();
			});

			buttonWriteUs.gameObject.GetComponent<Button>().onClick.AddListener(() => {
				SavePlayerRateUs();
			});
		}

		public void SavePlayerRateUs() {
			playerRatedUs = true;
			PlayerPrefs.SetInt(RATE_US, 1);
			PlayerPrefs.Save();
			
			closeRateUs.onClick.Invoke();
		}

		public static void ShowRateUsMessage() {
			if(playerRatedUs == false){
				ShowRateUs(true);
			}
		}

		public void ShowForcedRateUsMessage(bool show) {
			ShowRateUs(show);
		}

		void Start() {
			CheckPlayerRatedUs();
		
			self = this;
			StarsManager.onNewratingEvent += onNewratingEvent;
			buttonRateUs.SetActive(false);
			buttonWriteUs.SetActive(false);
			panel.SetActive(false);
		}

		void OnDestroy() {
			StarsManager.onNewratingEvent -= onNewratingEvent;
		}

		void onNewratingEvent(int starIndex) {
			if(panel == null){
				panel = GameObject.Find("RateUsCanvas").transform.GetChild(0).Find("Panel").gameObject;
			}
			if(closeRateUs == null){
				closeRateUs = panel.transform.Find("ButtonClose").gameObject.GetComponent<Button>();
			}
			panel.SetActive(true);
			float starCount = starIndex + 1;
			
			if(buttonWriteUs == null){
				buttonWriteUs = panel.transform.Find("ButtonEmail").gameObject;
			}
			if(buttonRateUs == null){
				buttonRateUs = panel.transform.Find("ButtonRateUs").gameObject;
			}
			buttonRateUs.SetActive(starCount >= numberOfStarsToAcceptReview);
			buttonWriteUs.SetActive(starCount < numberOfStarsToAcceptReview);

		}

		public static void ShowRateUs(bool show) {
			print("ShowRateUs ; "+show);
			self.panel.SetActive(show);
		}

		#region Exportable methods

		public static void ShowRateUsWindows(){
			ShowRateUs(true);
		}

		public static void HideRateUsWindows(){
			ShowRateUs(false);
		}

		public static bool RateUsIsVisible(){
			return self.panel.activeInHierarchy;
		}

	    public static void OpenRateUsURL() {
	    	Application.OpenURL(self.URL_STORE);
	    }
		#endregion

	    public static void SendEmail() {
		    string mailtoUrl = "mailto:" + MyEscapeURL(self.email) + "?subject=" + MyEscapeURL(self.subject) + "&body=" + MyEscapeURL(self.body);

		    print("url to open : "+mailtoUrl);
		    Application.OpenURL(mailtoUrl);
		}

		static string MyEscapeURL(string url) {
			return WWW.EscapeURL(url).Replace("+", "%20");
		}
	}
}
