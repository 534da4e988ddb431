// Stand-in for the Norvano VW runtime's control interfaces (the maker's host program, not served by any registry):
// the screen object hands them back from GetControl and GetVariable.
namespace Norvano.VW.RT.Web.Controls
{
    public interface IControl
    {
    }

    public interface IGlobalVariable
    {
    }
}
