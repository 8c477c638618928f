/*
 * Holds one upgrade-price row for fixed equipment, keyed by id.
 */
using System.Collections.Generic;

//固有装备升级价格：每行一个等级，price 按品质 蓝、紫、橙、红
public class FixedEquipPrice
{
    public int id;
    public List<int> price = new List<int>();
}
