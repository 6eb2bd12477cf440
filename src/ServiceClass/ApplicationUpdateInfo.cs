/*
 * An immutable record of one installed application as read from the registry: model key name,
 * display name and version, exposed through two properties and one method.
 */
namespace ServiceClass
{
    /// <summary>
    /// 설치된 Application 하나 (레지스트리의 모델 키 하나)
    /// </summary>
    public class ApplicationUpdateInfo
    {
        string m_strModelName = "";
        string m_strDisplayedName = "";
        string m_strVersion = "";

        /// <summary>
        /// SystemControl passes the key name as the display name when DisplayName is absent.
        /// </summary>
        public ApplicationUpdateInfo(string strModelName, string strDisplayedName, string strVersion)
        {
            m_strModelName = strModelName;
            m_strDisplayedName = strDisplayedName;
            m_strVersion = strVersion;
        }

        public string GetModelName
        {
            get { return m_strModelName; }
        }

        public string GetDisplayedName
        {
            get { return m_strDisplayedName; }
        }

        public string GetDisplayVersion()
        {
            return m_strVersion;
        }
    }
}
