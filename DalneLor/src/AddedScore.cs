/*
 * Holds a score amount plus its visible flag, offset and alpha.
 */
namespace DalneLor
{
    struct AddedScore
    {
        public int score;
        public bool visible;
        public float offset;
        public float alpha;

    }
}
