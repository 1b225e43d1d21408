// Stand-in for Google Mobile Ads' Reward: the event data of a rewarded video (the game reads none of it).
using System;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
	}
}
