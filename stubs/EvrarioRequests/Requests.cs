// Stand-in for the maker's SDK (EvrarioRequests): the request types the game queues on its server.
using System.Collections;
using System.Collections.Generic;

namespace EvrarioRequests
{
    /// <summary>
    /// One call to the game's server.
    /// </summary>
    public class Request
    {
        public string method;
        public string endpoint;
        public bool cacheToDisk;
        public CacheSearchCriteria hitCacheSearch;
        public CacheSearchCriteria[] helperCacheSearch;
        public RequestData requestData = new RequestData();
    }

    /// <summary>
    /// What a request sends: its arguments.
    /// </summary>
    public class RequestData
    {
        public Hashtable args = new Hashtable();
    }

    /// <summary>
    /// Options every request can take: paging, the queue group, and how long a cached answer
    /// stays good, in milliseconds.
    /// </summary>
    public class BaseOptions
    {
        public int page;
        public int pageSize;
        public string requestGroupId;
        public long cacheTimeOut;

        public void UpdateArgs(Hashtable args)
        {
            args["page"] = page;
            args["page_size"] = pageSize;
        }
    }

    /// <summary>
    /// Which cached objects an answer may be looked up by; the stand-in caches whole answers.
    /// </summary>
    public class CacheSearchCriteria
    {
    }

    /// <summary>
    /// The server's answer: the objects on the page asked for, and how many there are in all.
    /// </summary>
    public class ResponseObjectHandler
    {
        public List<Hashtable> objects;
        public int totalCount;
    }
}
