/*
 * Queues a GET to the skiddyio/levels endpoint on the shared SkiddyCarServer. The response is also
 * stored in the disk cache and found again through the given search criteria. Outcomes arrive
 * through the error, success and optional cache callbacks.
 */
using System;
using System.Collections;
using EvrarioRequests;
using Evrario;

namespace SkiddyCarRequest
{
	public static class LevelRequest
	{
		public static void GetLevels(
	        BaseOptions options,
	        CacheSearchCriteria cacheSearch,
	        CacheSearchCriteria[] helperCacheSearch,
	        Action<Hashtable> errorCallback,
	        Action<ResponseObjectHandler> successCallback,
	        Action<ResponseObjectHandler> cacheCallback = null)
	    {
	        Request request = new Request
	        {
	            method = "GET",
	            endpoint = "skiddyio/levels",
	            cacheToDisk = true,
	            hitCacheSearch = cacheSearch,
	            helperCacheSearch = helperCacheSearch
	        };
	        // The options write their arguments into the request's args before it is queued.
	        options.UpdateArgs(request.requestData.args);

	        // Requests with the same options group ID are grouped together, and the options' cache
	        // timeout goes along with them.
	        string groupId = options.requestGroupId;
	        SkiddyCarServer.Instance.QueueRequest(request, groupId, errorCallback, successCallback, cacheCallback, options.cacheTimeOut);
	    }
	}
}
