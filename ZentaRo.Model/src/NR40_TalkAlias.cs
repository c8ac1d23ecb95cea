/*
 * Declares an empty talk-alias type that holds no data or logic.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_TalkAlias
    {

    }
}
