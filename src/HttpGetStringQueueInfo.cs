/*
 * Holds one queued web request together with a string callback and a text field, which the
 * constructor starts as an empty string.
 */
using UnityEngine;
using System.Net;
using System;
using System.Security.Cryptography;
//下载队列信息结构体
struct HttpGetStringQueueInfo
{
    public WebRequest request;  //请求数据对象
    public Action<string> action;
    public string html;
    public HttpGetStringQueueInfo(WebRequest rs, Action<string> a)
    {
        action = a;
        request = rs;
        html = string.Empty;
    }
}
