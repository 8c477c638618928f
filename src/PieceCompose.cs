/*
 * One row of the piece composition table: id, quality and piece counts per star.
 */
using System.Collections.Generic;

//碎片合成表：count[星级] 是升到下一星要的碎片数
public class PieceCompose
{
    public int id;
    public Quality quality;
    public List<int> count = new List<int>();
}
