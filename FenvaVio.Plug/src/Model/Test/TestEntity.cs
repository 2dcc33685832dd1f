/*
 * Base class giving each test entity type its shared RollerText.
 */
namespace FenvaVio.Plug.Model.Test
{
    public class TestEntity
    {
        public string RollerText { get; set; }
    }
}
