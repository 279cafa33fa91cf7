/*
 * Keeps one static message list shared by the whole program. AddMessage appends to it and empties
 * it after it passes 100 entries. Init empties it and sets the shown count back to zero.
 */
using System.Collections.Generic;

namespace SP3Gate
{
    public class MailBox
    {
        public static int TotalMsgCount = 0;  //总信息条数
        public static List<string> listMessages = new List<string>();  //显示的列表
        public static int showedMsgCount = 0;  //已经显示的信息
        
        public static void Init()
        {
            showedMsgCount = 0;
            listMessages.Clear();
        }

        public static void AddMessage(string msg)
        {
            if(listMessages.Count>100)
            {
                listMessages.Clear();
            }
            listMessages.Add(msg);
        }
    }
}
