using System;

namespace Galmeza
{
    /// <summary>
    /// The squad (galmeza) a card belongs to.
    /// </summary>
    [Serializable]
    public class MGalmeza
    {
        public int sid;
        public int listOrder;
        public string name;
    }
}
