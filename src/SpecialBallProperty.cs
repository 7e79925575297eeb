/// <summary>
/// The special deliveries of the bowling panel (SpecialBallPanel), each bought or earned as stock.
/// </summary>
public enum SpecialBallProperty
{
	yorker,
	googly,
	doosra,
	flipper,
	carrom,
	reverseSwing
}
