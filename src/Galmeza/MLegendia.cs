/*
 * A legendia's master row; LegendiaModel builds the face path from lgdId.
 */
namespace Galmeza
{
    public class MLegendia
    {
        public int lgdId;
        public int lgdType;
        public string name;
        public int sid;
    }
}
