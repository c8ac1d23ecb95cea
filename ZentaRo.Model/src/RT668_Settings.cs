/*
 * Extends RT68_Settings with an empty constructor, so every default comes from the base.
 */
namespace ZentaRo.Model.Spec
{
	public class RT668_Settings : RT68_Settings
	{
        public RT668_Settings()
        {

        }
    }
}
