/*
 * Plain data holders for sky coordinates and constellation records. RA keeps hours and minutes,
 * and Dec keeps degrees and minutes. ConstellationInfo stores low, high and mid bounds twice: once
 * as single floats and once as RA and Dec objects. No code here derives one form from the other.
 */
namespace JalneLin
{
    public class RA
    {
        public float Hour;
        public float Min;
    }
    public class Dec
    {
        public float Deg;
        public float Min;
    }


    public class ConstellationInfo
    {
        public string Constellation;
        public string Abbrev;
        public string Meaning;
        public string Pronunciation;
        public float Area;

        public float RALow;
        public float RAHigh;
        public float RAMid;
        public float DecLow;
        public float DecHigh;
        public float DecMid;

        public RA RA_Low;
        public RA RA_High;

        public Dec Dec_Low;
        public Dec Dec_High;

        public RA RA_Mid;
        public Dec Dec_Mid;



        public bool IsNorthern;
        public bool IsSouthern;

        public bool Located;
        public bool TrialOnly;
    }
}
