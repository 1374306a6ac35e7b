/*
 * A stage's master row, read through MasterDataStage with no extra lookups.
 */
namespace Galmeza
{
    public class MStage
    {
        public int stageId;
        public int chapterId;
        public string name;
        public int energy;
    }
}
