/*
 * Defines the update result codes and the message object that carries one result for one
 * application, with UpdaterMsgCallback as the delegate type that receives it.
 */
using System.Collections.Generic;

namespace ServiceClass
{
    public enum UPDATER_RES_CODE
    {
        UPDATE_COMPLETE,
        ALREADY_INSTALLED_LASTEST_VERSION,
        NETWORK_ERROR,
        ERR_RECV_FILE,
        UPDATE_SERVER_ERR,
        USER_COME_TRUE
    }

    public delegate void UpdaterMsgCallback(UpdaterMsgObject obj);

    /// <summary>
    /// 업데이트 결과: Updater.ControlDatagrdiview로 전달된다.
    /// </summary>
    public class UpdaterMsgObject
    {
        public UPDATER_RES_CODE m_nCode;
        public string m_strAppName = "";
        public List<object> m_lstMsg = new List<object>();     //UPDATE_COMPLETE 시 [0]이 상태 메세지
    }
}
