// Stand-in for Google Mobile Ads' AdRequest: an ad request with no targeting, made with AdRequest.Builder.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
