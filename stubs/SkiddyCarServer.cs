// Stand-in for the game's server: answers the requests the game queues, a frame later, from the
// data files in StubData beside the assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Core.Utils;
using EvrarioRequests;
using Newtonsoft.Json;

/// <summary>
/// Answers GET skiddyio/levels from the level list, one page as the request's args ask; any other
/// endpoint gets the error callback. An answer to a request that caches to disk is kept, and an
/// equal request within its cache time-out gets it at once through the cache callback.
/// </summary>
public class SkiddyCarServer : MonoSingleton<SkiddyCarServer>
{
    private const string LEVELS_ENDPOINT = "GET skiddyio/levels";

    private static readonly Dictionary<string, KeyValuePair<long, ResponseObjectHandler>> m_diskCache = new Dictionary<string, KeyValuePair<long, ResponseObjectHandler>>();

    private readonly List<Action> m_queue = new List<Action>();

    protected override void Init()
    {
    }

    public void QueueRequest(Request request, string groupId, Action<Hashtable> errorCallback, Action<ResponseObjectHandler> successCallback, Action<ResponseObjectHandler> cacheCallback, long cacheTimeOut)
    {
        string cacheKey = request.method + " " + request.endpoint + " " + JsonConvert.SerializeObject(request.requestData.args);
        KeyValuePair<long, ResponseObjectHandler> cached;
        if (request.cacheToDisk && cacheCallback != null && m_diskCache.TryGetValue(cacheKey, out cached) && Date.GetEpochTimeMills() - cached.Key <= cacheTimeOut)
        {
            cacheCallback(cached.Value);
        }
        m_queue.Add(() =>
        {
            if (request.method + " " + request.endpoint != LEVELS_ENDPOINT)
            {
                Hashtable error = new Hashtable();
                error["status"] = 404;
                error["error"] = "no endpoint " + request.method + " " + request.endpoint;
                errorCallback(error);
                return;
            }
            ResponseObjectHandler response = GetLevels(request.requestData.args);
            if (request.cacheToDisk)
            {
                m_diskCache[cacheKey] = new KeyValuePair<long, ResponseObjectHandler>(Date.GetEpochTimeMills(), response);
            }
            successCallback(response);
        });
    }

    private static ResponseObjectHandler GetLevels(Hashtable args)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "StubData", "levels.json");
        List<Hashtable> levels = JsonConvert.DeserializeObject<List<Hashtable>>(File.ReadAllText(file));
        int pageSize = (int)args["page_size"];
        int first = (int)args["page"] * pageSize;
        ResponseObjectHandler response = new ResponseObjectHandler();
        response.totalCount = levels.Count;
        response.objects = pageSize <= 0 ? levels : levels.GetRange(Math.Min(first, levels.Count), Math.Max(0, Math.Min(pageSize, levels.Count - first)));
        return response;
    }

    protected override void Update()
    {
        base.Update();
        Action[] answers = m_queue.ToArray();
        m_queue.Clear();
        foreach (Action answer in answers)
        {
            answer();
        }
    }
}
