/*
 * Checks the JSON wire shape of a Portal_Req built by Slip and reads it back. Runs a PortalStub on
 * a free loopback port to drive APIRequest's POST and GET, including a rejected post and an
 * unknown ID. Finally checks that callApi fails with a message when nothing listens. Slip always
 * builds two members holding two and one covers, so the stub's counts come out as 2 and 3.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Web.Script.Serialization;
using Portal;
using QuotePdf;
using Xunit;

public class PortalTests
{
    private static Portal_Req Slip(string documentId, string name)
    {
        QUOTE_SLIP slip = new QUOTE_SLIP { DOCUMENT_ID = documentId, ADVISOR_DETAILS = new ADVISOR_DETAILS { ADVISOR_NAME = "Ravi" } };
        slip.MEMBER_DETAILS = new MEMBER_DETAILS { MEMBER = new List<MEMBER>
        {
            new MEMBER { MEMBER_NAME = name, COVERS = new COVERS { COVER = new List<COVER> { new COVER { COVER_NAME = "Hospital" }, new COVER { COVER_NAME = "Maternity" } } } },
            new MEMBER { MEMBER_NAME = "Vik", COVERS = new COVERS { COVER = new List<COVER> { new COVER { COVER_NAME = "Hospital" } } } }
        } };
        return new Portal_Req { ROOT = new ROOT { QUOTE_SLIP = slip } };
    }

    /// <summary>
    /// Binding port 0 lets the OS pick a free port, which is released again by Stop. The trailing
    /// slash is needed because HttpListener prefixes must end in "/".
    /// </summary>
    private static string FreeUrl()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "http://127.0.0.1:" + port + "/";
    }

    [Fact]
    public void SerializesTheWireFormatAndReadsItBack()
    {
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        string json = serializer.Serialize(Slip("DOC-1", "Asha"));
        // StartsWith holds only while ROOT is the first serialized property and names are written
        // exactly as declared.
        Assert.StartsWith("{\"ROOT\":{\"QUOTE_SLIP\":{", json);
        Assert.Contains("\"MEMBER_DETAILS\":{\"MEMBER\":[", json);
        Assert.Contains("\"COVERS\":{\"COVER\":[", json);
        QUOTE_SLIP back = serializer.Deserialize<Portal_Req>(json).ROOT.QUOTE_SLIP;
        Assert.Equal("DOC-1", back.DOCUMENT_ID);
        Assert.Equal("Ravi", back.ADVISOR_DETAILS.ADVISOR_NAME);
        Assert.Equal("Maternity", back.MEMBER_DETAILS.MEMBER[0].COVERS.COVER[1].COVER_NAME);
    }

    [Fact]
    public void PostsASlipAndGetsItBack()
    {
        string url = FreeUrl();
        PortalStub portal = new PortalStub(url);
        portal.Start();
        try
        {
            APIRequest api = new APIRequest();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string reply = "";
            Assert.True(api.callApi(url, serializer.Serialize(Slip("DOC-7", "Zoë")), ref reply), reply);
            // Two members and 2 + 1 covers give MEMBERS 2 and COVERS 3.
            Assert.Equal("{\"DOCUMENT_ID\":\"DOC-7\",\"MEMBERS\":2,\"COVERS\":3}", reply);
            Assert.True(api.callApi_Get(url + "?DOCUMENT_ID=DOC-7", ref reply), reply);
            // The stub stores the posted body verbatim and replies in UTF-8, so the non-ASCII name
            // must survive the round trip.
            Assert.Equal("Zoë", serializer.Deserialize<Portal_Req>(reply).ROOT.QUOTE_SLIP.MEMBER_DETAILS.MEMBER[0].MEMBER_NAME);

            // An empty DOCUMENT_ID makes the stub answer 400, and the reply then carries that
            // code.
            Assert.False(api.callApi(url, serializer.Serialize(Slip("", "Asha")), ref reply));
            Assert.Contains("400", reply);
            // No slip is stored under NONE, so the GET gets 404.
            Assert.False(api.callApi_Get(url + "?DOCUMENT_ID=NONE", ref reply));
            Assert.Contains("404", reply);
        }
        finally
        {
            // Closing the listener makes GetContext throw, which ends the stub's background
            // serving loop.
            portal.Stop();
        }
    }

    [Fact]
    public void FailsWithAMessageWhereNothingListens()
    {
        string reply = "";
        // The port comes from FreeUrl but no stub is started on it, so the connection fails.
        Assert.False(new APIRequest().callApi(FreeUrl(), "{}", ref reply));
        Assert.NotEmpty(reply);
    }
}
