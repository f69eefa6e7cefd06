/*
 * Carries the result of a platform login as a set of independent fields, each exposed by a plain
 * get/set property that returns exactly what was stored. Success is a byte flag rather than a
 * bool, and the other fields, such as timestamp, signature and verify token, are opaque strings
 * that this class never builds, parses or checks. Every string starts null and Result starts at 0,
 * which reads as failure, so an instance that was never filled reports a failed login.
 */
namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// 平台登陆返回
    /// </summary>
    public class PlatformLoginResult
    {
        /// <summary>
        /// Only 0 and 1 have a stated meaning, but nothing here limits the byte to those two
        /// values.
        /// </summary>
        private byte _result;                       /* 是否登陆成功 0：失败  1：成功 */
        private string _msg;                        /* 返回信息 */
        private string _plantformName;              /* 平台名称 */
        /// <summary>
        /// Kept as a string with no unit or format enforced, so comparing it with a clock requires
        /// parsing elsewhere.
        /// </summary>
        private string _timeStamp;                  /* 时间戳 */
        /// <summary>
        /// Stored as received; this class does not compute or verify the signature against the
        /// other fields.
        /// </summary>
        private string _signStr;                    /* 签名 */
        private string _suid;                       /* 平台账户ID */
        private string _targetServer;               /* 目标服 */
        private string _verifyToken;                /* 校验Token */
        private string _faceUrl;                    /* 头像地址 */
        private string _nickName;                   /* 昵称 */

        /// <summary>
        /// The setter stores any byte value, so a value such as 2 is kept and is neither the stated
        /// success nor failure code.
        /// </summary>
        public byte Result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }
        public string Msg
        {
            get
            {
                return _msg;
            }
            set
            {
                _msg = value;
            }
        }
        public string PlantformName
        {
            get
            {
                return _plantformName;
            }
            set
            {
                _plantformName = value;
            }
        }
        public string TimeStamp
        {
            get
            {
                return _timeStamp;
            }
            set
            {
                _timeStamp = value;
            }
        }
        public string SignStr
        {
            get
            {
                return _signStr;
            }
            set
            {
                _signStr = value;
            }
        }
        public string Suid
        {
            get
            {
                return _suid;
            }
            set
            {
                _suid = value;
            }
        }
        public string TargetServer
        {
            get
            {
                return _targetServer;
            }
            set
            {
                _targetServer = value;
            }
        }
        public string VerifyToken
        {
            get
            {
                return _verifyToken;
            }
            set
            {
                _verifyToken = value;
            }
        }
        public string FaceUrl
        {
            get
            {
                return _faceUrl;
            }
            set
            {
                _faceUrl = value;
            }
        }
        /// <summary>
        /// The nickname and avatar address are display data only and play no part in the success
        /// flag.
        /// </summary>
        public string NickName
        {
            get
            {
                return _nickName;
            }
            set
            {
                _nickName = value;
            }
        }
    }
}
