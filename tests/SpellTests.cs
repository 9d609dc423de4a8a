using UnityEngine;
using Xunit;

public class SpellTests
{
	[Fact]
	public void craftingAChainMakesTheSpellReady()
	{
		Play.island();
		Element fire = Play.find("fire").GetComponent<Element>();
		Element ice = Play.find("ice").GetComponent<Element>();

		Play.chain("fire", "ice");

		Assert.True(CastController.Instance.spellReady);
		Assert.Equal(new[] { fire, ice }, CastController.Instance.currentSpell);
		Assert.Equal(1, fire.currentSymbolState);
		Assert.Equal(1, ice.currentSymbolState);
	}
}
