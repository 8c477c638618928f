/*
 * Pairs a pending WebRequest with the callback that will receive its string result; html starts
 * empty.
 */
using UnityEngine;
using System.Net;
using System;

////用于请求的结构体
internal struct HttpGetStringQueueInfo
{
    public WebRequest request;
    public Action<string> action;
    public string html;

    public HttpGetStringQueueInfo(WebRequest rs, Action<string> a)
    {
        action = a;
        request = rs;
        html = string.Empty;
    }
}
