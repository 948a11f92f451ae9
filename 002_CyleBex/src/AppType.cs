/*
 * Lists app identities; NONE comes first, so it is zero and the default value of any unset AppType
 * field.
 */
using UnityEngine;

public enum AppType {
	NONE,
	DogRacer,
	HorseFrenzy,
	CoinDozer,
	CoinDozerPro,
	CoinDozerHalloween,
	CoinDozerHalloweenPro,
	CoinDozerSeasons,
	CoinDozerSeasonsPro,
	CoinDozerWorldTour,
	CoinDozerWorldTourPro,
	CookieDozer,
	CookieDozerPro,
	CookieDozerThanksgiving,
	FrogToss,
	Paplinko,
	PrizeClaw,
	PrizeClawSeasons,
	Songz,
	Moviez,
	Slotz,
	TermsOfService,
	PrivacyPolicy,
	PrizeClawTwo,
}
