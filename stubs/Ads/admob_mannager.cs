// Stand-in for the ad plug-in's manager: it shows no ad and keeps count of what was asked.
public class admob_mannager
{
    public static admob_mannager Instance { get; } = new admob_mannager();

    public int bannersAsked { get; private set; }
    public int interstitialsAsked { get; private set; }

    public void Showbanner() => bannersAsked++;

    public void ShowInstantiate() => interstitialsAsked++;
}
