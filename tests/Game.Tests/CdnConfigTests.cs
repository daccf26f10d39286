/*
 * Checks how BpCDNConfig reads the gateway's JSON reply: value 0 with a well-formed cdnInfo fills
 * the server addresses, ports, revision and feature flags, and any failure leaves
 * IsJsonParsingValid false.
 */
using System;
using Xunit;

namespace Game.Tests
{
	public class CdnConfigTests
	{
		const string Reply = "{\"value\":0,\"cdnInfo\":{\"domain_web\":\"http://127.0.0.1:8080/\",\"domain_web_port\":\"8080\","
			+ "\"domain_update\":\"http://127.0.0.1/update\",\"domain_battle\":\"127.0.0.1\",\"domain_battle_port\":\"30200\","
			+ "\"domain_cdn\":\"http://127.0.0.1/cdn/\",\"cdndatarevision\":\"12\",\"recommendpatchversion\":\"2.0.3\","
			+ "\"compulsionpatchversion\":\"2.0.0\",\"patchpopupmessage\":\"update\",\"couponenable\":\"y\",\"giftitemenable\":\"n\","
			+ "\"giftsocialpointenable\":\"y\",\"crashreportenable\":\"n\",\"guestloginpopupenable\":\"y\",\"reviewenable\":\"n\","
			+ "\"friendinvite\":\"y\",\"servertype\":\"QA\"}}";

		static BpCDNConfig Fresh()
		{
			// Activator with nonPublic set calls the non-public parameterless constructor, so each
			// test parses into a new config of its own instead of a shared one.
			return (BpCDNConfig)Activator.CreateInstance(typeof(BpCDNConfig), true);
		}

		[Fact]
		public void GatewayReplyFillsTheServerAddresses()
		{
			BpCDNConfig config = Fresh();
			config.ParseBpCDNConfigJSONData(Reply);
			Assert.True(config.IsJsonParsingValid());
			Assert.Equal("http://127.0.0.1:8080/", config.GameServerURL);
			Assert.Equal("127.0.0.1", config.BattleServerURL);
			Assert.Equal(30200, config.BattleServerPortNum);
			Assert.Equal(12, config.CDNDataRevision);
			Assert.True(config.CouponEnable);
			Assert.False(config.GiftItemEnable);
			Assert.Equal("QA", config.GameServerTYPE);
		}

		[Fact]
		public void ParsingStopsAtTheFirstBadFlagAndKeepsEarlierFields()
		{
			BpCDNConfig config = Fresh();
			// An upper-case Y is rejected: the URL read before couponenable is kept, but
			// servertype, which comes after it, stays null.
			config.ParseBpCDNConfigJSONData(Reply.Replace("\"couponenable\":\"y\"", "\"couponenable\":\"Y\""));
			Assert.False(config.IsJsonParsingValid());
			Assert.Equal("http://127.0.0.1:8080/", config.GameServerURL);
			Assert.Null(config.GameServerTYPE);
		}

		[Fact]
		public void NonZeroValueOrBrokenJsonLeavesTheConfigUnset()
		{
			BpCDNConfig config = Fresh();
			// Both calls go to the same instance, first with a non-zero value and then with JSON
			// cut off after cdnInfo, and neither sets GameServerURL.
			config.ParseBpCDNConfigJSONData(Reply.Replace("\"value\":0", "\"value\":3"));
			config.ParseBpCDNConfigJSONData("{\"value\":0,\"cdnInfo\":");
			Assert.False(config.IsJsonParsingValid());
			Assert.Null(config.GameServerURL);
		}
	}
}
