/*
 * Pairs runicData with a star count as card data; the base gets 0.
 */
using UnityEngine;

public class runicCarddata : carddata
{
    public runicData runicdata;
    public int stars;
    public runicCarddata(runicData rd, int stars = 0) : base(0)
    {
        this.runicdata = rd;
        this.stars = stars;
    }
}
