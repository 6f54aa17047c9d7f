/*
 * Plain classes that nest into one quote-slip request tree: Portal_Req holds ROOT, which holds a
 * QUOTE_SLIP; the slip carries proposal and premium fields, an ADVISOR_DETAILS block and a
 * MEMBER_DETAILS list of MEMBER entries, and each member has its own COVERS list of COVER entries.
 * Every scalar field is a string, so dates, ages, premiums and sums insured are kept as text and
 * nothing here parses them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Web.Configuration;
using System.Web.Script.Serialization;

public class COVER
{
    public string COVER_NAME { get; set; }
    public string MEMBER_ID { get; set; }
    public string DOCUMENT_ID { get; set; }
    public string APPLICATION_NUMBER { get; set; }
    /// <summary>
    /// Free text for one cover, stored exactly as received.
    /// </summary>
    public string COVER_DETAIL { get; set; }

}

public class COVERS
{
    /// <summary>
    /// A null list and an empty list are different states when a cover-less member is serialized.
    /// </summary>
    public List<COVER> COVER { get; set; }
}

public class MEMBER
{
    public string PLAN_NAME { get; set; }
    public string MEMBER_ID { get; set; }
    public string PROPOSER_NAME { get; set; }
    public string MEMBER_NAME { get; set; }
    public string POLICY_NUMBER { get; set; }
    public string PRODUCT_CODE { get; set; }
    public string DOCUMENT_ID { get; set; }
    public string PRODUCT_NAME { get; set; }
    public string APPLICATION_NUMBER { get; set; }
    public string PLAN_TYPE { get; set; }
    public string RELATIONSHIP { get; set; }
    public string DOB { get; set; }
    public string AGE { get; set; }
    public string SUM_INSURED { get; set; }
    public string TENURE { get; set; }
    /// <summary>
    /// The member, document and application identifiers repeat on each COVER, so a cover entry
    /// carries those keys itself.
    /// </summary>
    public COVERS COVERS { get; set; }

}

public class MEMBER_DETAILS
{
    public List<MEMBER> MEMBER { get; set; }
}

public class ADVISOR_DETAILS
{
    public string ADVISOR_NAME { get; set; }
    public string ADVISOR_MOBILE_NUMBER { get; set; }
    public string ADVISOR_EMAIL_ID { get; set; }
}

public class QUOTE_SLIP
{
    public string DOCUMENT_ID { get; set; }
    public string POLICY_NUMBER { get; set; }
    public string PRODUCT_CODE { get; set; }
    public string PRODUCT_NAME { get; set; }
    public string APPLICATION_NUMBER { get; set; }
    public string PLAN_NAME { get; set; }
    public string PLAN_TYPE { get; set; }
    public string PROPOSAL_DATE { get; set; }
    public string PROPOSER_NAME { get; set; }
    public string PROPOSER_MOBILE_NO { get; set; }
    public string PROPOSER_EMAIL_ID { get; set; }
    /// <summary>
    /// The three yearly premiums and FINAL_QUOTE are separate strings, and nothing here derives one
    /// from the others.
    /// </summary>
    public string PREMIUM_YEAR_1 { get; set; }
    public string PREMIUM_YEAR_2 { get; set; }
    public string PREMIUM_YEAR_3 { get; set; }
    public string FINAL_QUOTE { get; set; }
    public string KEY_FEATURES { get; set; }
    public MEMBER_DETAILS MEMBER_DETAILS { get; set; }
    public ADVISOR_DETAILS ADVISOR_DETAILS { get; set; }

}

public class ROOT
{
    public QUOTE_SLIP QUOTE_SLIP { get; set; }
}

public class Portal_Req
{
    public ROOT ROOT { get; set; }
}
