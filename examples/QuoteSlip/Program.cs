/*
 * Builds a quote slip with an advisor and two members (the first with two covers, the second with
 * one) and nests it as ROOT.QUOTE_SLIP inside a Portal_Req. It serializes that with
 * JavaScriptSerializer and posts it with APIRequest.callApi. It then calls callApi_Get on the same
 * URL with the slip's DOCUMENT_ID as query. Both calls share one reply string by ref, and Print
 * reports each call's outcome with that reply.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using QuotePdf;

namespace QuoteSlip
{
    class Program
    {
        /// <summary>
        /// Posts a quote slip of two members to the portal URL given as the argument, then reads it back.
        /// </summary>
        static void Main(string[] args)
        {
            // The URL must be the first argument; run with none, indexing args throws before any
            // request is made.
            string url = args[0];
            QUOTE_SLIP slip = new QUOTE_SLIP { DOCUMENT_ID = "DOC-1", PROPOSER_NAME = "Asha Rao", FINAL_QUOTE = "18250" };
            slip.ADVISOR_DETAILS = new ADVISOR_DETAILS { ADVISOR_NAME = "Ravi Menon", ADVISOR_MOBILE_NUMBER = "9800000000", ADVISOR_EMAIL_ID = "ravi@example.com" };
            slip.MEMBER_DETAILS = new MEMBER_DETAILS { MEMBER = new List<MEMBER>() };
            slip.MEMBER_DETAILS.MEMBER.Add(new MEMBER { MEMBER_ID = "1", MEMBER_NAME = "Asha Rao", RELATIONSHIP = "Self", COVERS = new COVERS { COVER = new List<COVER> { new COVER { COVER_NAME = "Hospital" }, new COVER { COVER_NAME = "Maternity" } } } });
            slip.MEMBER_DETAILS.MEMBER.Add(new MEMBER { MEMBER_ID = "2", MEMBER_NAME = "Vik Rao", RELATIONSHIP = "Spouse", COVERS = new COVERS { COVER = new List<COVER> { new COVER { COVER_NAME = "Hospital" } } } });
            // The three wrapper levels set the JSON's outer shape, {"ROOT":{"QUOTE_SLIP":{...}}},
            // which the tests assert.
            string json = new JavaScriptSerializer().Serialize(new Portal_Req { ROOT = new ROOT { QUOTE_SLIP = slip } });

            APIRequest api = new APIRequest();
            string reply = "";
            // C# evaluates arguments left to right, so reply is read only after callApi has
            // written to it through ref.
            Print(api.callApi(url, json, ref reply), reply);
            // Querying by the DOCUMENT_ID just posted asks for that same slip back.
            Print(api.callApi_Get(url + "?DOCUMENT_ID=" + slip.DOCUMENT_ID, ref reply), reply);
        }

        /// <summary>
        /// A call that returns true writes to standard output, for example "True {...}"; one that
        /// returns false writes to standard error.
        /// </summary>
        static void Print(bool ok, string reply)
        {
            (ok ? Console.Out : Console.Error).WriteLine(ok + " " + reply);
        }
    }
}
