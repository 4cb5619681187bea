/*
 * Chooses where table data comes from and starts loading it into TableData. loadTable builds a
 * fresh TableLoading that holds the caller's callback and a LoadInfo, and load picks a source from
 * Common.mode. Mode 1 reads two bundled text assets synchronously, mode 2 downloads data and
 * header JSON from url, and mode 3 reads a serialized table file. Modes 2 and 3 finish through
 * coroutines that report progress in info and then call the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HotBag;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

namespace hotfix
{

    // 真正做加载初始化表格的地方。
    public class TableLoading
    {
        public static void init(string serverurl)
        {
            // Must run before a mode 2 load, since the request URLs are url followed by a config
            // path.
            url = serverurl;
        }

        //Ng7Config2   Ng7Config  
        //从本地资源读入信息
        void load1()
        {
            //这台机器的配置
            TextAsset p = Resources.Load<TextAsset>("Ng7Config");
            JsonData data = (JsonData)LitJson.JsonMapper.ToObject(p.text);

            //这台机器的配置
            TextAsset h = Resources.Load<TextAsset>("Ng7Config2");
            JsonData head = (JsonData)LitJson.JsonMapper.ToObject(h.text);

            TableData.addAllTableDatas(data, head);
            // Mode 1 calls back with 0 at once and never updates info.
            callback(0);
        }

        IEnumerator load2()
        {
            string config= Common.configbase;

            //taptap包
            if (GameCommon.channel == 1)
            {
                config = Common.configtaptap;
            }

            UnityWebRequest www = UnityWebRequest.Get(url + config);
             yield return www.SendWebRequest();

            // If the data download fails, the callback gets 1 and the header request is never
            // sent; a failed header download gives 2.
            if (www.isHttpError || www.isNetworkError)
            {
                FC.log(3, "error:" + www.error);
                www.Dispose();
                callback(1);
                yield break;
            }


            UnityWebRequest www2 = UnityWebRequest.Get(url + Common.confighead);
            yield return www2.SendWebRequest();

            if (www2.isHttpError || www2.isNetworkError)
            {
                FC.log(3, "error:" + www2.error);
                www.Dispose();
                www2.Dispose();
                callback(2);
                yield break;
            }

            // The texts are copied out before Dispose, since disposing a request also releases its
            // download handler.
            string text1 = www.downloadHandler.text;
            string text2 = www2.downloadHandler.text;
            www.Dispose();
            www2.Dispose();
            JsonData data = (JsonData)LitJson.JsonMapper.ToObject(text1);
            JsonData head = (JsonData)LitJson.JsonMapper.ToObject(text2);
            //执行异步加载操作
            ILManager.Instance.DoCoroutine(TableData.addAllTableDatasAsync(data, head,callback,info));
        }

        //从本地序列化文件读入
        void load3()
        {
            string path = HotBagConfig.DataPath + Common.tableconfig;
            SerializableTableAll sd = GameSaveData.readTable(path) as SerializableTableAll;

            //执行异步加载操作
            ILManager.Instance.DoCoroutine(TableData.addAllTableDatasAsync2(sd,callback,info));
        }

        LoadInfo info;
        /// <summary>
        /// Any mode other than 1, 2 or 3 starts nothing, so the callback is never called.
        /// </summary>
        void load()
        {
            if (Common.mode == 1)
            {
                load1();
            }
            else if(Common.mode==2)
            {
                ILManager.Instance.DoCoroutine(load2());
            }
            else if(Common.mode==3)
            {
                load3();
            }
        }

        Action<int> callback;

        //callback (0加载成功 1服务端Ng7Config错误 2服务端Ng7Config2错误
        public static string url = "";
        public static void loadTable(Action<int> call, LoadInfo info = null)
        {
            TableLoading tl = new TableLoading();
            tl.callback = call;
            tl.info = info;
            // A default LoadInfo lets the coroutines write progress even when the caller does not
            // watch it.
            if (tl.info == null) tl.info = new LoadInfo();
            tl.load();
        }
    }

    /// <summary>
    /// Progress shared between a running load and its caller; TableData's coroutines set max, index
    /// and tablename for each table.
    /// </summary>
    public class LoadInfo
    {
        public int index = 0;
        public int max = 0;
        public string tablename = "";
        //state  0 没进行  1正在读入 2读入完毕
        public int state = 0;
    }

}
