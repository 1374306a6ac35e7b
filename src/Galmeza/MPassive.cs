namespace Galmeza
{
    public class MPassive
    {
        public int psvId;
        public string name;
        public string psvCondIds;
        public string psvEffectIds;
    }
}
