/*
 * Login screen that chooses its flow by GameCommon.channel. The default is a typed user-ID login;
 * channel 1 is the TapTap SDK chain; channel 2 is phone plus verification code; channel 3 is an
 * identity check followed by the phone flow. Login stays locked until the server notice text has
 * loaded, and a notice of 3 or more characters opens Ctrl_NewsServerClose instead. A successful
 * login loads the tables once and sends message 1001. Its reply opens the home views, offers
 * saved-data recovery and shows the news. Shared fields carry the phone, tokens and progress text
 * between the async SDK and HTTP steps.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using Object = System.Object;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Security.Cryptography;
using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace hotfix
{
    //登录
    public class Ctrl_Login : ViewBase
    {
        public Text Textloading { get; set; }
        public Text Texttishi { get; set; }
        public InputField InputField1 { get; set; }
        public Button Button1 { get; set; }
        public Button ButtonTaptap { get; set; }
        public GameObject Image_tishi { get; set; }
        public Button ButtonRZ { get; set; }
        public Text Textshoujihao { get; set; }
        public GameObject ImageOfficialLogin { get; set; }
        public GameObject ImageOfficialLogin2 { get; set; }
        public Button ButtonOfficialLogin2 { get; set; }
        public Button ButtonOfficialZHQH { get; set; }
        public Button ButtonOfficialLogin { get; set; }
        public Button ButtonOfficialgetYZM { get; set; }
        public InputField InputFieldOfficial1 { get; set; }
        public InputField InputFieldOfficial2 { get; set; }
        public Text Textyzmtime { get; set; }
        public GameObject loginGroup { get; set; }
        public GameObject taptapGroup { get; set; }
        public GameObject officialGroup { get; set; }
        private GameObject usegroup;

        /// <summary>
        /// True while tables load. Update then shows info's index/max progress whenever info.state
        /// is 1.
        /// </summary>
        public bool loadtable = true;
        private LoadInfo info = new LoadInfo();
        /// <summary>
        /// When set, Update shows msg plus elapsed time and animated dots in Textloading. Only the
        /// TapTap flow sets it; each TapTap failure and the -2 reply clear it.
        /// </summary>
        private bool isloading = false;
        private int loadcount = 0;
        /// <summary>
        /// loadtime counts frames, not seconds. Every 51 frames loadcount advances, cycling through
        /// 0 to 3 dots.
        /// </summary>
        private int loadtime = 0;
        private string AccessToken = "";

        /// <summary>
        /// msg is the current step label and msgtime the seconds since that step began. Each TapTap
        /// step resets msgtime to 0.
        /// </summary>
        private string msg = "";
        private float msgtime = 0;

        /// <summary>
        /// Set when the notice request fails or returns fewer than 3 characters. The user-ID,
        /// TapTap, code and phone login buttons only show a wait message until then.
        /// </summary>
        private bool loadservertextComplete = false;

        /// <summary>
        /// The saved phone number and login token. They are loaded from config string slots 0 and
        /// 1, and written back there only after a successful phone login.
        /// </summary>
        private string SJHM = "";
        private string Token = "";
        /// <summary>
        /// While getyzm is true, Update counts yzmtime down from 60 and brings back the code button
        /// at zero.
        /// </summary>
        private bool getyzm = false;
        private float yzmtime = 0;

        /// <summary>
        /// Debounce timer, decreased every frame. Buttons that check it ignore clicks while it is
        /// above 0: for 1 s after a user-ID login and 2 s after a code or phone-login request.
        /// </summary>
        private float locktime = 0;

        /// <summary>
        /// Set after the first table load, so later logins in this instance skip reloading and go
        /// straight to loadtableComplete.
        /// </summary>
        private bool loadres = false;

        public override void init()
        {
            this.layer = 3; this.name = "Ctrl_Login"; this.bag = "viewlogin"; this.prefab = "View_Login";
        }

        protected override void Start()
        {
            this.Button1.onClick.AddListener(loginclick);
            this.ButtonTaptap.onClick.AddListener(taptapclick);
            this.ButtonRZ.onClick.AddListener(taptapRZclick);

            this.ButtonOfficialLogin.onClick.AddListener(OfficialLogin1);
            this.ButtonOfficialgetYZM.onClick.AddListener(OfficialGetYZM);
            this.ButtonOfficialLogin2.onClick.AddListener(OfficialLogin2);
            this.ButtonOfficialZHQH.onClick.AddListener(OfficialFH);


            // Replies to messages -1, -2 and 1001 go to these handlers. The phone-flow requests
            // pass inline callbacks to Http.send instead.
            Http.on("Http_-1", httpcall_F1);
            Http.on("Http_-2", httpcall_F2);
            Http.on("Http_1001", httpcall_1001);

            Textloading.text = "";

            // Plain assignment replaces whatever handler each SDK slot held before.
            SDK.callinit = SDKinit;
            SDK.calllogin = SDKLogin;
            SDK.callgetAccessToken = SDKGetAccessToken;
            SDK.callantiAddictionCallback = SDKAntiAddictionCallback;
            SDK.callHYKBFCMCallback = callHYKBFCMCallback;
        }

        protected override void onOpen()
        {
            // The logout slot is rebound on every open because Ctrl_GameSetting assigns its own
            // handler to the same slot.
            SDK.calllogout = SDKLogout;

            closeAllGroup();

            loadherogamesite();
            Textloading.text = "";
            Textyzmtime.text = "";
            switch (GameCommon.channel)
            {
                case 1:
                    taptapGroup.SetActive(true);
                    break;
                case 2:
                    officialGroup.SetActive(true);
                    setOfficialGroup();
                    break;
                case 3:
                    // Channel 3 shows no group here. The phone group appears only when
                    // callHYKBFCMCallback runs.
                    SDKHYKBLogin();
                    break;
                default:
                    loginGroup.SetActive(true);
                    break;
            }

            // The notice download starts on each open. Until it finishes, the login buttons only
            // show a wait message.
            loadServerCloseText();
        }

        private void closeAllGroup()
        {
            loginGroup.SetActive(false); taptapGroup.SetActive(false); officialGroup.SetActive(false); Image_tishi.SetActive(false); ImageOfficialLogin2.SetActive(false);
        }

        private void loadherogamesite()
        {
            Logic_IO.readGameConfig();
            FSound.changeVolume1(Logic_IO.GameSite.floatList[0]);
            FSound.changeVolume2(Logic_IO.GameSite.floatList[1]);
            // Config layout: floats 0 and 1 are the two volumes, and strings 0 and 1 are the saved
            // phone number and token.
            SJHM = Logic_IO.GameSite.stringList[0];
            Token = Logic_IO.GameSite.stringList[1];
        }

        protected override void Update(float deltaTime)
        {
            locktime -= deltaTime;
            if (this.loadtable)
            {
                if (this.info.state == 1)
                {
                    this.Textloading.text = "初始化数据：" + this.info.index + "/" + this.info.max;
                }
            }

            if (getyzm)
            {
                yzmtime -= deltaTime;
                Textyzmtime.text = Logic_Time.getTimeM((int)yzmtime) + "秒后重新获取";
                if (yzmtime <= 0)
                {
                    Textyzmtime.text = "";
                    getyzm = false;
                    ButtonOfficialgetYZM.gameObject.SetActive(true);
                }
            }

            if (isloading)
            {
                this.loadtime++;
                if (loadtime > 50)
                {
                    loadtime = 0;
                    this.loadcount++;
                    if (this.loadcount > 3) this.loadcount = 0;
                }
                msgtime += deltaTime;
                // For example, msg "Taptap login" with 12.4 s elapsed and loadcount 2 gives the
                // label, getTimeFM(12) and two dots.
                string s = msg + Logic_Time.getTimeFM((int)msgtime);
                for (int i = 0; i < this.loadcount; i++)
                {
                    s += ".";
                }
                Textloading.text = s;


            }
        }

        //OB登录
        private void loginclick()
        {
            if (locktime > 0) return;
            if (!loadservertextComplete)
            {
                MsgManager.addMsg("正在链接服务器，请稍后");
                return;
            }
            // The ID is trimmed. An empty ID returns silently, before the lock is set.
            var n = InputField1.text.Trim();
            if (string.IsNullOrEmpty(n))
            {
                return;
            }
            Textloading.text = "";
            locktime = 1;
            var p = new WWWForm();
            p.AddField("uid", n);
            // The form carries the typed uid and a fixed ss field. The reply arrives at
            // httpcall_F1.
            p.AddField("ss", "YOUR_LOGIN_SECRET");
            Http.send(-1, p);
        }

        //TapTap登录
        private void taptapclick()
        {
            if (!loadservertextComplete)
            {
                MsgManager.addMsg("正在链接服务器，请稍后");
                return;
            }
            // The TapTap chain runs: init, SDKinit, login, SDKLogin, getAccessToken,
            // SDKGetAccessToken, FCMStartup, SDKAntiAddictionCallback, message -2, httpcall_F2.
            // The TapTap button stays hidden until a step fails or the -2 reply arrives.
            FC.log(3, "开始调用SDKinit");
            isloading = true;
            this.msgtime = 0;
            this.msg = "Taptap Init";
            ButtonTaptap.gameObject.SetActive(false);
            if (SDKmanager.Instance == null)
            {
                FC.log(3, "SDK 对象不存在");
            }
            if (SDKmanager.Instance.SDK == null)
            {
                FC.log(3, "SDK 对象不存在11111111");

            }
            SDKmanager.Instance.SDK.init();
        }

        private void taptapRZclick()
        {
            // Hides the age or verification notice and restarts the identity check through
            // FCMStartup.
            Image_tishi.SetActive(false);
            SDKmanager.Instance.SDK.FCMStartup();
        }

        //初始化成功
        private void SDKinit(int value)
        {
            FC.log(3, "SDKinit 返回：" + value);
            // Only 1 counts as success. Any other value shows the failure text and brings back the
            // TapTap button.
            if (value == 1)
            {
                msg = "Taptap login";
                msgtime = 0;

                SDKmanager.Instance.SDK.login();
            }
            else
            {
                Textloading.text = "初始化TapTap失败";
                isloading = false;
                ButtonTaptap.gameObject.SetActive(true);
            }
        }

        //登录返回
        private void SDKLogin(string value)
        {
            FC.log(3, "SDKLogin 返回：" + value);

            // An empty login result is treated as failure.
            if (value != "")
            {
                msg = "Taptap GetAccessToken";
                msgtime = 0;
                SDKmanager.Instance.SDK.getAccessToken();
            }
            else
            {
                Textloading.text = "登录TapTap失败";
                isloading = false;
                ButtonTaptap.gameObject.SetActive(true);
            }
        }

        //切换账号
        private void SDKLogout(string value)
        {
            FC.log(3, "SDKLogout 返回：" + value);
            // Any logout, including the one httpcall_F2 triggers, immediately starts a new SDK
            // login. Its result comes back through SDKLogin.
            SDKmanager.Instance.SDK.login();
        }

        //获取AccessToken返回
        private void SDKGetAccessToken(string value)
        {
            // Only whether the token is empty is logged, never the token itself.
            FC.log(3, "SDKGetAccessToken 返回：" + (value != "" ? "ok" : "empty"));

            if (value != "")
            {
                // The access token is kept for the -2 request sent once the identity check reports
                // 500.
                AccessToken = value;
                msg = "Taptap AntiAddictionUIKit.Startup";
                msgtime = 0;
                SDKmanager.Instance.SDK.FCMStartup();
            }
            else
            {
                Textloading.text = "无法TapTap失败";
                isloading = false;
                ButtonTaptap.gameObject.SetActive(true);
            }




        }

        //防沉迷回调
        private void SDKAntiAddictionCallback(int code)
        {
            // Code 500 continues by sending the stored access token as message -2. Codes 1030 and
            // 1095 show the under-18 notice, and any other code shows the not-verified notice. The
            // notice's ButtonRZ can restart the check.
            if (code == 500)
            {
                msg = "ServerHttpSend";
                msgtime = 0;
                //正常运行游戏
                var p = new WWWForm();
                p.AddField("AccessToken", AccessToken);
                Http.send(-2, p);
            }
            else if (code == 1030 || code == 1095)
            {
                //年龄不符合
                Texttishi.text = "您尚未满18岁，无法进行游戏";
                Image_tishi.SetActive(true);
            }
            else
            {
                Texttishi.text = "您尚未进行实名认证，无法进行游戏";
                Image_tishi.SetActive(true);
            }
        }

        private void SDKHYKBLogin()
        {
            Textloading.text = "身份验证请稍后";
            SDKmanager.Instance.SDK.FCMStartup();
        }
        private void callHYKBFCMCallback(int code)
        {
            // Any code opens the phone login group; the code itself is not inspected.
            officialGroup.SetActive(true);
            setOfficialGroup();
        }

        private void setOfficialGroup()
        {
            // With both a saved phone and a token, the one-tap screen shows the number. Otherwise
            // the input screen is pre-filled from the saved values and the code countdown is
            // reset.
            if (SJHM != "" && Token != "")
            {
                ImageOfficialLogin.SetActive(false);
                ImageOfficialLogin2.SetActive(true);
                Textshoujihao.text = SJHM;
            }
            else
            {
                ImageOfficialLogin.SetActive(true);
                ImageOfficialLogin2.SetActive(false);

                ButtonOfficialgetYZM.gameObject.SetActive(true);
                InputFieldOfficial1.text = SJHM;
                InputFieldOfficial2.text = Token;
                getyzm = false;
                yzmtime = 0;
                Textyzmtime.text = "";
            }
        }

        //获取验证码
        private void OfficialGetYZM()
        {
            if (locktime > 0) return;
            if (!loadservertextComplete)
            {
                MsgManager.addMsg("正在链接服务器，请稍后");
                return;
            }
            var s1 = InputFieldOfficial1.text.Trim();

            if (string.IsNullOrEmpty(s1))
            {
                MsgManager.addMsg("请输入手机号码");
                return;
            }

            Textloading.text = "";
            // The button is hidden and a 60-second countdown starts before the request goes out.
            // The reply is ignored, so the countdown runs whatever the result.
            ButtonOfficialgetYZM.gameObject.SetActive(false);
            getyzm = true;
            yzmtime = 60;
            locktime = 2;

            var p = new WWWForm();
            p.AddField("phone", s1);
            Http.send(-1001, p, (int ret, JsonData data) =>
            {
            });
        }
        //返回手机号码输入页
        private void OfficialFH()
        {
            // Only the in-memory values are cleared. Config slots keep the old phone and token
            // until the next successful phone login overwrites them.
            SJHM = "";
            Token = "";
            setOfficialGroup();
        }

        //登录
        private void OfficialLogin1()
        {
            if (locktime > 0) return;
            if (!loadservertextComplete)
            {
                MsgManager.addMsg("正在链接服务器，请稍后");
                return;
            }
            var s1 = InputFieldOfficial1.text.Trim();

            if (string.IsNullOrEmpty(s1))
            {
                MsgManager.addMsg("请输入手机号码");
                return;
            }
            var s2 = InputFieldOfficial2.text.Trim();
            if (string.IsNullOrEmpty(s2))
            {
                MsgManager.addMsg("请输入验证码");
                return;
            }

            Textloading.text = "";
            // SJHM is set before the reply, so OfficialLogin sends the typed number and later
            // saves it.
            SJHM = s1;

            locktime = 2;
            var p = new WWWForm();
            p.AddField("phone", s1);
            p.AddField("code", s2);
            // Message -1002 checks the code. On ret 0 a Token field, if present, replaces Token.
            // Without one the current Token is kept, and OfficialLogin returns at once if it is
            // empty.
            Http.send(-1002, p, (int ret, JsonData value) =>
            {
                if (ret == 0)
                {
                    if (value.ContainsKey("Token"))
                        Token = value["Token"] + "";

                    OfficialLogin();
                }
            });
        }

        private void OfficialLogin2()
        {
            if (locktime > 0) return;
            if (!loadservertextComplete)
            {
                MsgManager.addMsg("正在链接服务器，请稍后");
                return;
            }


            locktime = 2;
            OfficialLogin();
        }

        private void OfficialLogin()
        {
            // Sends the phone, the token and the channel number from ce(). Replies with a non-zero
            // ret or without an "a" field change nothing.
            if (Token == "") return;
            var p = new WWWForm();
            p.AddField("phone", SJHM);
            p.AddField("token", Token);
            p.AddField("channelno", ce());
            Http.send(-1003, p, (int ret, JsonData value) =>
            {
                if (ret == 0)
                {
                    if (value.ContainsKey("a"))
                    {
                        // Appending "" turns the JSON value into text before it is parsed as an
                        // int.
                        var result = Convert.ToInt32(value["a"] + "");
                        if (result == 1)//登陆成功
                        {
                            // On success the session id is stored for later requests, and the
                            // phone and token are saved so the next open shows the one-tap screen.
                            Http.sid = value["sid"] + "";
                            Logic_IO.GameSite.stringList[0] = SJHM;
                            Logic_IO.GameSite.stringList[1] = Token;
                            Logic_IO.saveGameConfig();
                            this.loginComplete();
                        }
                        else
                        {
                            MsgManager.addMsg("验证失败");
                            // A rejected token is cleared, which sends setOfficialGroup back to
                            // the input screen.
                            Token = "";
                            setOfficialGroup();
                        }
                    }
                }
            });
        }


        /// <summary>
        /// Handles the reply to the user-ID login, message -1.
        /// </summary>
        private void httpcall_F1(int ret, JsonData data)
        {
            if (ret == 0)
            {
                this.loginComplete();
            }
            else
            {
                this.loginError(data);
            }
        }

        private void httpcall_F2(int ret, JsonData data)
        {
            FC.log(3, "F2服务返回");
            // The TapTap animation stops and the button returns, whatever the result.
            isloading = false;
            ButtonTaptap.gameObject.SetActive(true);
            if (ret == 0)
            {
                // A Login field in the reply triggers an SDK logout. SDKLogout then starts a new
                // SDK login, so the chain runs again instead of entering the game.
                if (data.ContainsKey("Login"))
                {
                    FC.log(3, "有 Login 数据");
                    SDKmanager.Instance.SDK.logout();
                }
                else
                {
                    this.loginComplete();
                }
            }
            else
            {
                this.loginError(data);
            }
        }

        /// <summary>
        /// Maps the channel to the number sent to the server: 1 gives 1001, 3 gives 1002, and every
        /// other channel gives 0.
        /// </summary>
        internal static int ce()
        {
            switch (GameCommon.channel)
            {
                case 0: return 0;
                case 1: return 1001;
                case 2: return 0;
                case 3: return 1002;
                default: return 0;
            }
        }

        private void loginComplete()
        {
            this.closeAllGroup();

            // Tables load only on the first successful login. TableLoading calls loadtableComplete
            // when done, and later logins call it directly with 0.
            if (!loadres)
            {
                this.loadtable = true;
                TableLoading.loadTable(loadtableComplete, info);
            }
            else
            {
                loadtableComplete(0);
            }

            
        }

        /// <summary>
        /// The reply data is not used. All login groups are hidden, so only the failure text is
        /// left visible.
        /// </summary>
        private void loginError(JsonData data)
        {
            closeAllGroup();
            Textloading.text = "登录失败";
        }

        private void loadtableComplete(int t)
        {
            loadres = true;
            this.loadtable = false;
            Debug.Log("表格数据加载完成");
            msg = "初始化数据完成";
            // Message 1001 is sent with no form, and its reply goes to httpcall_1001.
            Http.send(1001);
        }

        private void httpcall_1001(int ret, JsonData data)
        {
            if (ret != (int)ERROR.OK)
            {
                this.loginError(data);
                return;
            }
            msg = "开始游戏";

            // Entering the game starts GData.hhb, replaces this view with Ctrl_Black and
            // Ctrl_Home, then checks the locally saved data.
            GData.hhb.start();
            this.close();
            FView.open("Ctrl_Black");
            FView.open("Ctrl_Home");

            Logic_IO.read();
            if (Logic_IO.olddata != null)
            {
                // The saved-data prompt opens only when the data's version equals
                // Common.savedataversion and its userid matches the logged-in user. Otherwise
                // Logic_IO.clear is called.
                if (Logic_IO.olddata.version == Common.savedataversion && Logic_IO.olddata.userid == GData.user.userid)
                {
                    FView.open("Ctrl_SaveDataTip");
                }
                else
                {
                    Logic_IO.clear();
                }
            }
            
            // News opens last on each successful entry, after any save-data prompt.
            FView.open("Ctrl_News");
        }

        private void loadServerCloseText()
        {
            ILManager.Instance.DoCoroutine(loadText());
        }

        IEnumerator loadText()
        {
            var url = GameCommon.res + "NEWS/";
            UnityWebRequest request1 = UnityWebRequest.Get(url + Common.WHGG);
            yield return request1.SendWebRequest();
            // A failed notice request counts as no notice: the text is emptied and login is
            // unlocked.
            if (request1.isHttpError || request1.isNetworkError)
            {
                FC.log(3, "error:" + request1.error);
                Debug.Log("baocuo");
                GData.serverclosetext = "";
                loadservertextComplete = true;
                request1.Dispose();
                yield break;
            }

            GData.serverclosetext = request1.downloadHandler.text.Trim();
            request1.Dispose();
            // Fewer than 3 characters after trimming means no notice, so login is unlocked. A
            // longer text opens the server-close view and loadservertextComplete stays false, so
            // login stays locked.
            if (GData.serverclosetext.Length < 3)
            {
                loadservertextComplete = true;
            }
            else
            {
                FView.open("Ctrl_NewsServerClose");
            }
        }
    }
}
