using Soomla;
using Soomla.Store;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	//19: remove_ads ids become lifetime goods, any other a single-use good
	[Fact]
	public void StoreGoodsFollowTheirIds ()
	{
		var goods = new SoomlaTest (new[] { "app.remove_ads", "app.donate" }).GetGoods ();
		Assert.IsType<LifetimeVG> (goods [0]);
		Assert.IsType<SingleUseVG> (goods [1]);
		Assert.Equal ("app.donate", goods [1].ItemId);
	}
}
