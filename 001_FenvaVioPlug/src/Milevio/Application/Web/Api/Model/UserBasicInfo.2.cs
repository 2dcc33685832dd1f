namespace Milevio.Application.Web.Api.Model
{
    public class UserBasicInfo
    {
       public string UserId { get; set; }

       public string Token { get; set; }

       public string Account { get; set; }

       public string NickName { get; set; }

       /// <summary>
       /// CreateDate is kept as text, so parse it before any date arithmetic.
       /// </summary>
       public string CreateDate { get; set; }

       public int DictNum { get; set; }
    }
}
