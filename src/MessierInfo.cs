/*
 * One Messier object as Space.InitializeMessier reads it from the catalogue. RA and Dec are in
 * radians as Space stores them; the Dec keeps Space's sign, opposite to the catalogue's. A class,
 * so that setting Located through a copy of the reference marks the listed object.
 */
namespace JalneLin
{
    public class MessierInfo
    {
        public string Title;
        public string Abbrev;
        public float RA;
        public float Dec;

        public bool Located;
        public bool TrialOnly;
    }
}
