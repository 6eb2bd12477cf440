namespace ServiceClass.Updater
{
    /// <summary>
    /// Distributor와 Client 사이 프로토콜의 단어들
    /// IndexOf로 메세지를 구분하므로 어떤 단어도 다른 단어를 포함하지 않는다.
    /// </summary>
    public class UpdaterApplication
    {
        static public string m_strAutoScanMsg = "UPDATER_AUTO_SCAN";              //Distributor -> Client (UDP), "#" + Server IP
        static public string m_strStartUpdateMsg = "UPDATER_START_UPDATE";        //Distributor -> Client 7995
        static public string m_strSendInfoMsg = "UPDATER_CLIENT_INFO";            //Client -> Distributor, "#모델:버전" 반복
        static public string m_strSendPathFileInfo = "UPDATER_PATCH_FILE_INFO";   //Client 요청 / Distributor 응답 "#파일명#길이"
        static public string m_strSendPathFileNow = "UPDATER_PATCH_FILE_NOW";     //Client -> Distributor, 9782로 파일 전송 요청
        static public string m_strUpdaterMessage = "UPDATER_STATUS_MSG";          //"#상태" 표시용
    }
}
