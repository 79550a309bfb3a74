/*
 * Serializable grouping of menu ad, discount, exit page and more-games settings.
 */
using System;

[Serializable]
public class CommonData
{
    public MenuAd MenuAd;
    public Discount Discount;
    public ExitPage ExitPage;
    public string MoreGames;
    public MiniMoreGames MiniMoreGames;
}
