/*
 * Helpers on the static Global class. One helper translates text through an HTTP POST to a Google
 * translation endpoint, caching results per text and target language and spinning an indicator
 * while it waits. Others create or delete two debug marker files, list today's debug log files
 * except the newest, format '~'-joined server messages through localization, and check a good id
 * against a config list. A nested dispatcher routes events to one handler per event name.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using AldaRix.GameEngine.GameCore;
using AldaRix.Drawing;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using System.IO;
using System.Collections;
using UnityEngine.SceneManagement;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine.Experimental.Networking;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        /// <summary>
        /// Maps the current localization code to the target code sent for translation: "ina"
        /// becomes "id", and every other code passes through unchanged. Both the cache lookup and
        /// the cache store call it, so they use the same key.
        /// </summary>
        public static string GetTargetLanguageCode()
        {
            if (TMLocalization.CurLanguage == "ina")
            {
                return "id";
            }
            return TMLocalization.CurLanguage;
        }
        /// <summary>
        /// On a cache hit (text, then target code) the callback runs synchronously and nothing in
        /// the UI changes. Otherwise it starts the spinner, hides the label and hands a POST
        /// request to TranslateRequest. That coroutine later stops the spinner and calls back,
        /// asynchronously and only on success.
        /// </summary>
        public static void GetGoogleTransInfo(string transInfo, GameObject transImg, GameObject transLabel, Action<string> callBack)
        {
            string target = GetTargetLanguageCode();
            string result;
            if ((TransResultDic.ContainsKey(transInfo)) && (TransResultDic[transInfo].ContainsKey(target)))
            {
                result = TransResultDic[transInfo][target];
                MUDebug.Log("从字典取值", result);
                callBack(result);
                return;
            }
            // The coroutine handle is passed on so TranslateRequest can stop this exact rotation
            // loop when the response arrives.
            Coroutine rotateCoroutine = GameAppRoot.m_MainGame.StartCoroutine(RotateTransImg(transImg));
            transLabel.SetActive(false);
            string transUrl = "https://translation.googleapis.com/language/translate/v2?key=YOUR_API_KEY";
            WWWForm form = new WWWForm();
            form.AddField("q", transInfo);
            form.AddField("target", target);
            UnityWebRequest request = UnityWebRequest.Post(transUrl, form);
            GameAppRoot.m_MainGame.StartCoroutine(TranslateRequest(request, transInfo, transImg, transLabel, callBack, rotateCoroutine));
        }
        /// <summary>
        /// Spins the image clockwise by 2 degrees per frame (z angle 0, -2, -4, ...) until it is
        /// stopped from outside or transImg compares equal to null.
        /// </summary>
        static IEnumerator RotateTransImg(GameObject transImg)
        {
            transImg.SetActive(true);
            float rotationZ = 0;
            while (true)
            {
                yield return null;
                // Unity's overloaded null check is also true for a destroyed object, so destroying
                // the image ends this loop.
                if (transImg != null)
                    transImg.transform.localEulerAngles = new Vector3(0, 0, rotationZ);
                else
                    break;
                rotationZ -= 2.0f;
            }
        }
        /// <summary>
        /// Waits for the response, then reads data.translations[0].translatedText from the decoded
        /// JSON. A missing object or a missing translatedText key leaves result empty.
        /// </summary>
        static IEnumerator TranslateRequest(UnityWebRequest request, string transInfo, GameObject transImg, GameObject transLabel, Action<string> callBack, Coroutine rotateCoroutine)
        {
            var result = string.Empty;
            yield return request.Send();
            System.Collections.Hashtable json = NGUIJson.jsonDecode(request.downloadHandler.text) as Hashtable;
            if (json != null)
            {
                System.Collections.Hashtable data = json["data"] as Hashtable;
                if (data != null)
                {
                    ArrayList translations = data["translations"] as ArrayList;
                    if (translations.Count > 0)
                    {
                        Hashtable translate = translations[0] as Hashtable;
                        if (translate != null && translate.ContainsKey("translatedText"))
                            result = translate["translatedText"] as string;
                    }
                }
            }
            // A result that contains "ERROR" in any letter case counts as a failure, the same as
            // an empty one. Both branches restore the spinner and the label, but only success
            // caches the result and invokes the callback.
            if ((!string.IsNullOrEmpty(result))&&(!result.ToUpper().Contains("ERROR")))
            {
                // A cache entry is created only when this text has no entry yet.
                if (!TransResultDic.ContainsKey(transInfo))
                {
                    string target = GetTargetLanguageCode();
                    TransResultDic.Add(transInfo, new Dictionary<string, string>());
                    if (!TransResultDic[transInfo].ContainsKey(target))
                    {
                        TransResultDic[transInfo].Add(target, result);
                    }
                    
                }

                GameAppRoot.m_MainGame.StopCoroutine(rotateCoroutine);
                transImg.SetActive(false);
                transLabel.SetActive(true);
                callBack(result);

            }
            else
            {
                GameAppRoot.m_MainGame.StopCoroutine(rotateCoroutine);
                transImg.SetActive(false);
                transLabel.SetActive(true);
                // On failure the caller's callback is not invoked; the player sees a hint that
                // includes the failed result text.
                Super.HintMainText("translate error:" + result, 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }

        /// <summary>
        /// Creates two empty marker files under the persistent path if they are absent and leaves
        /// existing files untouched. Close releases the stream that File.Create returns.
        /// </summary>
        public static void CreateDebugData()
        {
            string debugFilePath = PathUtils.GetPersistentPath("debug.data");
            MUDebug.Log(debugFilePath);
            if (!File.Exists(debugFilePath))
            {
                File.Create(debugFilePath).Close();
            }

            //增加无限日志的描写权限
            var writeLogPath = PathUtils.GetPersistentPath("writeLog.data");
            if (!File.Exists(writeLogPath))
            {
                File.Create(writeLogPath).Close();
            }
            
            Super.HintMainText("debug data crete success", 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }

        /// <summary>
        /// Mirror of CreateDebugData: removes each marker file that exists, then shows a hint.
        /// </summary>
        public static void DeleteDebugData()
        {
            string debugFilePath = PathUtils.GetPersistentPath("debug.data");
            if (File.Exists(debugFilePath))
            {
                File.Delete(debugFilePath);
            }

            //增加无限日志的描写权限
            var writeLogPath = PathUtils.GetPersistentPath("writeLog.data");
            if (File.Exists(writeLogPath))
            {
                File.Delete(writeLogPath);
            }

            Super.HintMainText("debug data delete success", 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }


        /// <summary>
        /// Collects .txt files under DebugLog, including subfolders, that were created since
        /// midnight today, minus the single most recently created file.
        /// </summary>
        public static List<string> GetTodayDebugPaths() {
            var debugPersPath = Application.persistentDataPath + "/DebugLog";//20200122_09-33-32.txt
            List<string> todayFiles = new List<string>();
            if (Directory.Exists(debugPersPath))
            {
                DirectoryInfo TheFolder = new DirectoryInfo(debugPersPath);
                var debugFiles = TheFolder.GetFiles("*.txt", SearchOption.AllDirectories);
                string nearestMinDebugFile = string.Empty;
                // The starting bound is the time since midnight, so only a file created today can
                // become the newest candidate. Example: at 10:00, a file created at 09:30 gives 30
                // minutes, which is below 10 hours. If nothing qualifies, the candidate stays
                // empty and nothing is removed.
                TimeSpan nearestMinFile = (DateTime.Now - DateTime.Today);
                foreach (FileInfo info in debugFiles)
                {
                    TimeSpan timeSubtract = DateTime.Now - info.CreationTime;
                    if (timeSubtract < nearestMinFile)
                    {
                        nearestMinFile = timeSubtract;
                        nearestMinDebugFile = info.FullName;
                    }
                }
                foreach (FileInfo info in debugFiles)
                {
                    var debugCreateTime = info.CreationTime - DateTime.Today;
                    // Ticks >= 0 excludes files created before midnight; Days == 0 and Hours < 24
                    // exclude creation times a day or more ahead.
                    if (debugCreateTime.Ticks >= 0 && debugCreateTime.Hours < 24 && debugCreateTime.Days == 0) //今天的Debug信息的txt文件
                    {
                        todayFiles.Add(info.FullName);
                    }
                }

                //剔除最近的日志
                if (todayFiles.Contains(nearestMinDebugFile))
                {
                    MUDebug.Log("从列表中删除最新的日志文件", nearestMinDebugFile);
                    todayFiles.Remove(nearestMinDebugFile);
                }
            }
            else
            {
                Super.HintMainText("Don't have Directory DebugLog", 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            return todayFiles;
        }

        /// <summary>
        /// The first '~' part is a localization key whose text is a format string, and each later
        /// part is localized and used as an argument. Example: "k~a~b" becomes
        /// string.Format(Get("k"), Get("a"), Get("b")). Without a '~' the whole string is
        /// localized; null or empty input is returned as given.
        /// </summary>
        public static string FormatServerInfoMsg(string source)
        {
            if(!string.IsNullOrEmpty(source))
            {
                var strs = source.Split(new char[] { '~' });                //服务端发送的消息内容：key~param~...用字符'~'连接
                if (strs.Length >= 2)
                {
                    for(var i = 1; i < strs.Length;i++){
                        strs[i] = TMLocalization.Get(strs[i]);
                    }
                    var matchs = new string[strs.Length - 1];                   //声明一个缓冲数组，用于存储多语言翻译需要的参数
                    
                    Array.Copy(strs, 1, matchs, 0, matchs.Length);              //将源信息中剔除服务端处理的key剩余的参数拷贝至目标数组

                    // string.Format throws FormatException if the localized text references more
                    // placeholders than there are parameters.
                    var matchString = string.Format(TMLocalization.Get(strs[0]), matchs);   //取出多语言翻译的key并循环取出参数格式化到多语言字段中
                    return matchString;
                }
                else
                {
                    return TMLocalization.Get(source);
                }
            }
            return source;
        }
        //是否为宝箱随机物品
        public static bool GetBoxSuiJi(int goodid)
        {
            string itemstr = ConfigSystemParam.GetSystemParamByName("GoodBoxSuiJi", true);
            string[] itemId = itemstr.Split(new char[] { ',' });
            for (int a = 0; a < itemId.Length; a++)
            {
                if (goodid.ToString() == itemId[a])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Static registry that holds at most one handler per event name.
        /// </summary>
        public class GlobalEventDispatcher
        {
            public delegate void PlayGameContolEventHandler(PlayGameContolEvent ent);

            private static Dictionary<string, PlayGameContolEventHandler> eventDic = new Dictionary<string, PlayGameContolEventHandler>();

            public static void addEventListener(string eventName, PlayGameContolEventHandler eventHandler)
            {
                // Dictionary.Add throws ArgumentException for a name that is already registered,
                // so re-registering requires ClearEventListener first.
                eventDic.Add(eventName, eventHandler);
            }

            public static void dispatchEvent(PlayGameContolEvent ent)
            {
                PlayGameContolEventHandler handler = null;
                // Events with a null type or no registered handler are dropped without notice.
                if (ent.type != null) eventDic.TryGetValue(ent.type, out handler);
                if (handler != null)
                {
                    handler(ent);
                }
            }

            public static void ClearEventListener()
            {
                eventDic.Clear();
            }
        }
    }
}
