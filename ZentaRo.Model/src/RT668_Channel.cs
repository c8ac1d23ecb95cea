/*
 * Extends RT68_Channel and sets ChannelPower to 0 after the base initializer has set it to 1.
 */
namespace ZentaRo.Model.Spec
{
	public class RT668_Channel : RT68_Channel
	{
        public RT668_Channel()
        {
            ChannelPower = 0;
        }

    }
}
