/*
 * Carries a user's basic details as plain strings (id, token, account, nickname and a creation
 * date kept as text), plus an integer count of dictionary entries.
 */
using FenvaVio.Plug.Model.Spirit4;

namespace Milevio.Application.Web.Api.Model
{
    public class UserBasicInfo
    {
        public string UserId { get; set; }
        public string Token { get; set; }
        public string Account { get; set; }
        public string NickName { get; set; }
        public string CreateDate { get; set; }

        public int DictNum { get; set; }

    }
}
