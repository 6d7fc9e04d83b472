namespace CalriFen.Calculate
{
    /// <summary>
    /// 反射比组：the ceiling, wall and floor reflectances (percent) of one column of a
    /// utilisation-factor table; its text, one value a line, is the column's name.
    /// </summary>
    public class FactorGroup
    {
        public int ceiling;
        public int wall;
        public int ground;

        public FactorGroup(int ceiling, int wall, int ground)
        {
            this.ceiling = ceiling;
            this.wall = wall;
            this.ground = ground;
        }

        public override string ToString()
        {
            return ceiling + "\n" + wall + "\n" + ground;
        }
    }
}
