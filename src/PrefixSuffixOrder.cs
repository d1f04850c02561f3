/// <summary>
/// Where the prefix and suffix stand around the centre text.
/// </summary>
public enum PrefixSuffixOrder
{
	CentrePrefixSuffix,
	CentreSuffixPrefix,
	PrefixCentreSuffix,
	PrefixSuffixCentre,
	SuffixCentrePrefix,
	SuffixPrefixCentre,
}
