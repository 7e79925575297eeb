/*
 * Bundles one web request with its response, data stream and error text; the constructor clears
 * request, response and error.
 */
using System.IO;
using System.Net;

public class RequestState
{
    public WebRequest webRequest;
    public WebResponse webResponse;
    public Stream datastream;
    public string errorMessage;

    public RequestState()
    {
        webRequest = null;
        webResponse = null;
        errorMessage = null;
    }
}
