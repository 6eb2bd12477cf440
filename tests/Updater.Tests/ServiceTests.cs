/*
 * Checks two shared pieces of the updater: the stored language setting and the TCP listener. The
 * language test reads and clears the per-user Software\UC registry tree, so it depends on xUnit
 * running tests one at a time. The listener test sends two messages to a local port and expects
 * only the second to reach the callback.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using CommonLib;
using ServiceClass;
using Updater;
using Xunit;

namespace UpdaterTests
{
    public class ServiceTests
    {
        [Fact]
        public void StoredLanguageIsUsedAndKoreanWhenMissing()
        {
            Registry.CurrentUser.DeleteSubKeyTree("Software\\UC", false);
            // With nothing stored, passing UNKNOWN is expected to fall back to the Korean labels.
            UpdaterLanguage.SetLanguage(LANGUAGE_TYPE.UNKNOWN);
            Assert.Equal("매주", UpdaterLanguage.m_strWeekly);

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\UC\\COMMON"))
                key.SetValue("Language", 2);
            UpdaterLanguage.SetLanguage(LANGUAGE_TYPE.UNKNOWN);
            Assert.Equal("Weekly", UpdaterLanguage.m_strWeekly);
            Assert.Equal("Tahoma", CommUtil.GetDefaultFont());

            Registry.CurrentUser.DeleteSubKeyTree("Software\\UC", false);
            // Restores Korean so later tests, which expect Korean status text, are not affected by
            // the English switch above.
            UpdaterLanguage.SetLanguage(LANGUAGE_TYPE.KOREAN);
        }

        [Fact]
        public void ListenerOutlivesAFailingCallbackAndHandsTheOpenSocket()
        {
            List<string> lst = new List<string>();
            TCPConnection tcp = new TCPConnection((str, socket) =>
            {
                if (str == "first")
                    throw new InvalidOperationException();
                lock (lst)
                    lst.Add(str + " " + ((IPEndPoint)socket.RemoteEndPoint).Address);
            }, 7043);
            tcp.StartTCPThread();
            try
            {
                TCPConnection.SendTCPMessage("127.0.0.1", 7043, "first");
                TCPConnection.SendTCPMessage("127.0.0.1", 7043, "second");
                // WaitFor pumps and polls because the callback runs on the listener's thread. This
                // is also why lst is locked.
                Ui.WaitFor(() => { lock (lst) return lst.Count == 1; });
                Assert.Equal("second 127.0.0.1", lst[0]);
            }
            finally
            {
                // Releases the listener so port 7043 is free for later runs, even when an
                // assertion failed.
                tcp.Release();
            }
        }
    }
}
