/*
 * Checks the SDK layer's calls to the Android activity and the messages the activity sends back to
 * the start object. Outgoing calls are read from the captured output, where each one is printed as
 * a line starting with "Android" and then the object and method. Incoming messages are sent with
 * SendMessage to the object Host.Start makes, and their effects are read from SDKManager and
 * AppStart statics.
 */
using System;
using System.Linq;
using Assets.Plugins.SDKManager;
using com.game.SDK;
using com.game.start;
using UnityEngine;
using Xunit;

public class SdkTests
{
    private static string[] ActivityCalls(Host host)
    {
        // Lines without the Android prefix are dropped, and the rest lose a prefix of fixed
        // length, so every call is taken to be on currentActivity; "Android
        // currentActivity.Login()" becomes "Login()".
        return host.Text.Split('\n').Where(line => line.StartsWith("Android ")).Select(line => line.Substring("Android currentActivity.".Length)).ToArray();
    }

    /// <summary>
    /// Each row gives a run mode and the calls it must make, in order and joined by spaces;
    /// RunModeTw makes none, which joins to the empty string.
    /// </summary>
    [Theory]
    [InlineData(SdkRunMode.RunMode4399, "InitSDK() AutoUpdate() ActivityBeforeLoginLog() Login() getNetWorkType() getOperator()")]
    [InlineData(SdkRunMode.RunMode91, "Init91SDK() SDK91Login() getNetWorkType() getOperator()")]
    [InlineData(SdkRunMode.RunModeKr, "InitKoreaSDK() getTermsPersonalInfomation()")]
    [InlineData(SdkRunMode.RunModeTw, "")]
    public void InitAndInitEndReachTheActivityForTheRunMode(SdkRunMode mode, string calls)
    {
        using (Host host = new Host())
        {
            AppStart app = host.Start();
            // RunMode is set after Start, so SDKInit and SDKInitEnd both see the row's mode.
            AppStart.RunMode = mode;
            SDKManager.SDKInit();
            app.SDKInitEnd();
            Assert.Equal(calls, string.Join(" ", ActivityCalls(host)));
        }
    }

    [Fact]
    public void PlatformCallsReachTheActivityWithTheirArgumentsOnAndroidOnly()
    {
        using (Host host = new Host())
        {
            SdkPlatform4399 sdk4399 = new SdkPlatform4399();
            // Pay("s1", 3, 60) reaches the activity as PayNew(s1, 60, diamond) here, and as
            // SDK91Recharge with 60 twice, 3 as a count and as 3钻石 (3 diamonds), then 1, s1 and a
            // "recharge succeeded" text on SdkPlatform91.
            sdk4399.Pay("s1", 3, 60);
            // Changing the login user makes two calls in order: CleanLoginData then Login, and on
            // SdkPlatformKr cleanCustomerLogin then getTermsPersonalInfomation.
            sdk4399.SDKChangeLoginUser();
            sdk4399.SDKCreateRoleLog("hero", "s1");
            sdk4399.SaveNoticeData("0800", "notice");
            SdkPlatform91 sdk91 = new SdkPlatform91();
            sdk91.Pay("s1", 3, 60);
            sdk91.SDKRoleLevelLog("12", "s1");
            sdk91.SDKShowAssistant();
            SdkPlatformKr.SDKChangeLoginUser();
            SdkPlatformKr.EntertainKkTFriend("hi");
            Assert.Equal(new[]
            {
                "PayNew(s1, 60, diamond)", "CleanLoginData()", "Login()", "CreateRoleLog(hero)", "SaveNoticeCondition(0800, notice)",
                "SDK91Recharge(60, 60, 3, 3钻石, 1, s1, 充值成功!)", "RoleLevelLog_91(12, s1)", "Show91Assistant()",
                "cleanCustomerLogin()", "getTermsPersonalInfomation()", "entertainKKTFriend(hi)",
            }, ActivityCalls(host));

            // Off Android the same kinds of calls print nothing, so the count stays at the 11
            // above.
            Application.platform = RuntimePlatform.IPhonePlayer;
            sdk4399.Pay("s1", 3, 60);
            sdk91.SDKShowAssistant();
            SdkPlatformKr.ShowCustomerService();
            Assert.Equal(11, ActivityCalls(host).Length);
        }
    }

    [Fact]
    public void LoginMessagesFillLoginResultAndRunAPendingReLoginOnce()
    {
        using (Host host = new Host())
        {
            GameObject app = host.Start().gameObject;
            AppStart.RunMode = SdkRunMode.RunMode91;
            SDKManager.SDKInit();
            // The six comma-separated fields are not taken in order: the fourth gives the platform
            // name, the sixth the timestamp, the first the sign, the second the suid, the third
            // the server and the fifth the token.
            app.SendMessage("LoginComplete", "sign,suid,server,plat,token,time");
            PlatformLoginResult login = SDKManager.loginResult;
            Assert.Equal(new[] { "plat", "time", "sign", "suid", "server", "token" },
                new[] { login.PlantformName, login.TimeStamp, login.SignStr, login.Suid, login.TargetServer, login.VerifyToken });
            Assert.Equal((byte)ResultState.State.Success, login.Result);

            int reLogins = 0;
            // ReLogin stores the callback and marks a re-login as pending; over the guest and
            // normal success messages that follow, the callback runs once in all and the pending
            // mark is cleared.
            SDKManager.instance.ReLogin(() => reLogins++);
            Assert.True(SDKManager.isReLogin);
            app.SendMessage("Login91GuestSuccess", "uin,guest");
            app.SendMessage("Login91Success", "uin,session,nick");
            Assert.Equal(1, reLogins);
            Assert.False(SDKManager.instance.IsReLogin);
            // The second field of Login91Success, session, lands in TimeStamp of the same result
            // object read after the first login.
            Assert.Equal("session", login.TimeStamp);

            app.SendMessage("Login91Fail", "timeout");
            Assert.Equal((byte)ResultState.State.Error, login.Result);
            // A failure message sets the state to Error and puts a "login error" text in front of
            // the reason.
            Assert.Equal("登陆发生错误：timeout", login.Msg);
        }
    }

    [Fact]
    public void TencentLoginSetsTheRunModeByPlatformAndAsksForTheUsersInfo()
    {
        using (Host host = new Host())
        {
            GameObject app = host.Start().gameObject;
            // The second field picks the run mode, 5 for RunModeShouQ and 6 for RunModeWeiXin, and
            // the first success asks the activity once for the user's info.
            app.SendMessage("LoginTencentComplete", "ok,5,t,s,u,srv,tok,face,nick");
            Assert.Equal(SdkRunMode.RunModeShouQ, AppStart.RunMode);
            Assert.True(SDKManager.isLoginSuccess);
            Assert.Equal(new[] { "WGQueryMyInfo(0)" }, ActivityCalls(host));
            app.SendMessage("LoginTencentComplete", "ok,6,t,s,u,srv,tok,face,nick");
            Assert.Equal(SdkRunMode.RunModeWeiXin, AppStart.RunMode);
            // The face URL comes from the eighth field of the success message, while the nickname
            // is set separately by SetNickName.
            app.SendMessage("SetNickName", "Lan");
            Assert.Equal("face", SDKManager.loginResult.FaceUrl);
            Assert.Equal("Lan", SDKManager.loginResult.NickName);

            string error = null;
            // The fail callback reads LoginErrorMsg when it runs, so it sees the reason carried by
            // LoginTencentFail.
            SDKManager.instance.LoginFailCallBack = () => error = SDKManager.instance.LoginErrorMsg;
            app.SendMessage("LoginTencentFail", "denied");
            Assert.Equal("denied", error);
        }
    }

    [Fact]
    public void PayInitAndDeviceMessagesLandWhereAppStartPutsThem()
    {
        using (Host host = new Host())
        {
            GameObject app = host.Start().gameObject;
            int paid = 0;
            // PaySuccess is a static delegate that the PaySuccess message invokes once.
            SDKManager.PaySuccess = () => paid++;
            app.SendMessage("PaySuccess", "order");
            Assert.Equal(1, paid);

            app.SendMessage("ReceiveNetWorkType", "wifi");
            app.SendMessage("ReceiveOperator", "46000");
            Assert.Equal("wifi", SDKManager.PhoneInfo.NetWorkType);
            Assert.Equal("46000", SDKManager.PhoneInfo.PhoneOperator);

            // Cancelling a normal update leaves the update result at Warn; the 91 init message
            // then sets Success and starts the 91 login with "normal", and asks the engine to quit
            // with "force_close".
            app.SendMessage("CancelNormalUpdate", "");
            Assert.Equal((byte)ResultState.State.Warn, SDKManager.updateResult.Result);
            AppStart.RunMode = SdkRunMode.RunMode91;
            SDKManager.SDKInit();
            app.SendMessage("SDK91InitSucceed", "normal");
            Assert.Equal((byte)ResultState.State.Success, SDKManager.updateResult.Result);
            Assert.Contains("SDK91Login()", ActivityCalls(host));
            Assert.False(Engine.quitRequested);
            app.SendMessage("SDK91InitSucceed", "force_close");
            Assert.True(Engine.quitRequested);
        }
    }
}
