/*
 * Checks the grid helpers on their own: conversion between cell and world position, the neighbour
 * offsets and direction numbers, the seeded random helper and sprite fades. Most tests start level
 * 1 only to have fields to inspect. The random test loads no scene at all.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hex grid, the random numbers and the fades the game stands on.</summary>
public class GridTests : Play
{
    [Fact]
    public void EveryFieldConvertsBackToItsOwnCell()
    {
        start(1);
        foreach (Field f in Object.FindObjectsOfType<Field>())
        {
            Vector2 ab = ConvertPosition.get_A_B(f.transform.position);
            // get_A_B can give fractional coordinates, so each one is rounded before it is
            // compared with the field's stored cell.
            Assert.Equal(new Vector2(f.A_, f.B_), new Vector2(Mathf.RoundToInt(ab.x), Mathf.RoundToInt(ab.y)));
            Assert.Equal(ConvertPosition.converGridToWorld(f.A_, f.B_), f.transform.position);
        }
    }

    [Fact]
    public void OffsetsStepToTheNeighbourInEachDirectionAndBackTheOppositeWay()
    {
        start(1);
        Field middle = find<Field>("Field 4,1");
        int found = 0;
        for (int d = 1; d <= 6; d++)
        {
            // Direction d picks the offset index mod(2 - d, 6). For example, d=1 gives 1, d=2
            // gives 0 and d=3 gives 5, because mod(-1, 6) is 5, as the random test also asserts.
            Field n = Field.getField(middle.getPosi() + Field.getOffset((int)Util.mod(2 - d, 6)));
            // Edge fields lack some neighbours, so a direction with no field is skipped. The count
            // check after the loop makes sure every listed neighbour was reached by exactly one
            // direction.
            if (n == null) continue;
            found++;
            Assert.Contains(n, middle.next);
            Assert.Equal(d, Field.getDirec_new(middle, n));
            // Opposite directions are three apart within 1..6, so 2 pairs with 5 and 4 pairs with
            // 1.
            int opposite = d + 3 > 6 ? d - 3 : d + 3;
            Assert.Equal(middle, Field.getField(n.getPosi() + Field.getOffset((int)Util.mod(2 - opposite, 6))));
            Assert.Equal(opposite, Field.getDirec_new(n, middle));
        }
        Assert.Equal(middle.next.Count, found);
    }

    [Fact]
    public void RandomNumbersLeaveOutTheUpperBoundAcceptSwappedBoundsAndRepeatPerSeed()
    {
        Util.rndSeed = 3;
        // Two hundred draws from getRandom(0, 2) must give both 0 and 1 and never 2.
        int[] first = Enumerable.Range(0, 200).Select(i => Util.getRandom(0, 2)).ToArray();
        Assert.Equal(new[] { 0, 1 }, first.Distinct().OrderBy(i => i));
        // With the bounds passed high first, values still fall in -700..699, so 700 stays excluded
        // after the swap.
        Assert.All(Enumerable.Range(0, 200).Select(i => Util.getRandom(700, -700)), v => Assert.InRange(v, -700, 699));
        // Resetting the seed to 3 must give back the same sequence of 200 values.
        Util.rndSeed = 3;
        Assert.Equal(first, Enumerable.Range(0, 200).Select(i => Util.getRandom(0, 2)));
        Assert.Equal(5f, Util.mod(-1, 6));
    }

    [Fact]
    public void AFadeEndsAtItsTargetAndANewerFadeOfTheSameKindReplacesIt()
    {
        start(1);
        SpriteRenderer s = find<SpriteRenderer>("Red Visual");
        // This fades to alpha 0 over one second, so 0.3 s in the alpha must be strictly between
        // the ends.
        Util.fade_(s, 0f, 1f);
        run("wait 0.3");
        Assert.InRange(s.color.a, 0.01f, 0.99f);
        // A second fade to 1 over 0.2 s takes over from the first. By 0.5 s the alpha is exactly 1
        // and no spriteRenderAdapter is left on the sprite.
        Util.fade_(s, 1f, 0.2f);
        run("wait 0.5");
        Assert.Equal(1f, s.color.a);
        Assert.Empty(s.GetComponents<spriteRenderAdapter>());
        noErrors();
    }
}
