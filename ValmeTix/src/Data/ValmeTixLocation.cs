namespace ValmeTix.Data
{
    /// <summary>
    /// Position in a program unit: line and character of a text, or row and column of a ladder
    /// network cell. Both count from 0.
    /// </summary>
    public class ValmeTixLocation
    {
        public ValmeTixLocation(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; set; }

        public int Column { get; set; }
    }
}
