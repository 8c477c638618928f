/*
 * Asks the account server for an ID over a plain HTTP request and hands the trimmed reply to the
 * save data and the callback; the single instance is created when the class loads.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net;

//向账号服务器要账号ID
public class testHttp
{
    //账号服务器地址：环境变量 ACCOUNT_SERVER_URL，没有则用本机
    public static string accountServerUrl = Environment.GetEnvironmentVariable("ACCOUNT_SERVER_URL") ?? "http://127.0.0.1:8765/accountid";

    private static testHttp _instance = new testHttp();
    public static testHttp GetInstance()
    {
        return _instance;
    }

    //同步请求（在调用者的帧里完成），拿到ID后存进存档再回调；失败只记日志，不回调
    public void toGetAccountID(Action<string> callback)
    {
        HttpGetStringQueueInfo info = new HttpGetStringQueueInfo(WebRequest.Create(accountServerUrl), callback);
        try
        {
            using (WebResponse response = info.request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                // Trim strips whitespace, such as a trailing newline, from the server's reply, so
                // the stored ID is the bare text.
                info.html = reader.ReadToEnd().Trim();
            }
        }
        catch (WebException e)
        {
            Debug.LogError("获取账号ID失败：" + e.Message);
            return;
        }

        GameManager.savedata.account.AccountID = info.html;
        MainMenu.GetInstance().SaveGame();
        info.action(info.html);
    }
}
