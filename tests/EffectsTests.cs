/*
 * Checks UI effects and helpers against the engine stubs: the procedural image's corner modifiers
 * and their ModifierID names, the NicerOutline mesh effect, the shared EmptySprite, AnimationSpeed
 * under a stopped time scale, and TargetHolder across a scene change. Each test starts from the
 * engine reset that EngineTest gives it. Engine.Frames runs frames, and at the end of each one
 * dirty graphics rebuild their meshes and a requested scene is built, so mesh effects and scene
 * loads only show after a frame.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.ProceduralImage;
using UnityEngine.SceneManagement;
using Xunit;

public class EffectsTests : EngineTest
{
    [Fact]
    public void CornerModifiersGiveTheirRadiiAndIds()
    {
        GameObject image = new GameObject("Image");
        Rect rect = new Rect(0, 0, 200, 80);
        // For the 200 by 80 rect the round modifier gives 40 at every corner, half the height of
        // 80.
        Assert.Equal(new Vector4(40, 40, 40, 40), image.AddComponent<RoundModifier>().CalculateRadius(rect));
        Destroy<RoundModifier>(image);
        FreeModifier free = image.AddComponent<FreeModifier>();
        free.Radius = new Vector4(1, 2, 3, 4);
        Assert.Equal(new Vector4(1, 2, 3, 4), free.CalculateRadius(rect));
        Destroy<FreeModifier>(image);
        UniformModifier uniform = image.AddComponent<UniformModifier>();
        uniform.Radius = 8;
        Assert.Equal(new Vector4(8, 8, 8, 8), uniform.CalculateRadius(rect));
        Assert.Equal("Round", typeof(RoundModifier).GetCustomAttribute<ModifierID>().Name);
        Assert.Equal("Only One Edge", typeof(OnlyOneEdgeModifier).GetCustomAttribute<ModifierID>().Name);
        Assert.Equal("width:200,height:80,pws:1,radius:(40.00, 40.00, 40.00, 40.00),bw:2",
            new ProceduralImageMaterialInfo(200, 80, 1, new Vector4(40, 40, 40, 40), 2).ToString());
    }

    private static void Destroy<T>(GameObject obj) where T : Component
    {
        Object.Destroy(obj.GetComponent<T>());
    }

    /// <summary>
    /// Read from the rows, x is the top-left corner, y top-right, z bottom-right and w bottom-left,
    /// so each side rounds the two components it shares with its neighbours.
    /// </summary>
    [Theory]
    [InlineData(OnlyOneEdgeModifier.ProceduralImageEdge.Top, 6, 6, 0, 0)]
    [InlineData(OnlyOneEdgeModifier.ProceduralImageEdge.Right, 0, 6, 6, 0)]
    [InlineData(OnlyOneEdgeModifier.ProceduralImageEdge.Bottom, 0, 0, 6, 6)]
    [InlineData(OnlyOneEdgeModifier.ProceduralImageEdge.Left, 6, 0, 0, 6)]
    public void OnlyOneEdgeRoundsTheTwoCornersOfItsSide(OnlyOneEdgeModifier.ProceduralImageEdge side, float x, float y, float z, float w)
    {
        OnlyOneEdgeModifier edge = new GameObject("Image").AddComponent<OnlyOneEdgeModifier>();
        edge.Radius = 6;
        edge.Side = side;
        Assert.Equal(new Vector4(x, y, z, w), edge.CalculateRadius(new Rect(0, 0, 200, 80)));
    }

    [Fact]
    public void NicerOutlineDrawsEightShiftedCopiesUnderTheText()
    {
        GameObject label = new GameObject("Label");
        Text text = label.AddComponent<Text>();
        text.color = new Color(1, 1, 1, 0.5f);
        NicerOutline outline = label.AddComponent<NicerOutline>();
        outline.effectDistance = new Vector2(2, -3);
        // The text's mesh stays null until a frame ends and its rebuild runs, passing the quad
        // through the outline's ModifyMesh.
        Engine.Frames(1);

        List<UIVertex> mesh = text.mesh;
        // 9 quads of 6 vertices: the 100 by 100 default rect gives two triangles, and the outline
        // puts 8 shifted copies before the original.
        Assert.Equal(6 * 9, mesh.Count);
        // The original quad comes last, in the text's colour; each copy is shifted by the distance.
        Assert.Equal(128, mesh[53].color.a);
        // Vertex 0 is the rect's corner (-50, -50) in the first copy, moved by the distance (2,
        // -3).
        Assert.Equal(-50 + 2, mesh[0].position.x);
        Assert.Equal(-50 - 3, mesh[0].position.y);
        // Vertex 12 starts the third copy, shifted -2 in x; vertex 24 starts the fifth, whose y is
        // not shifted.
        Assert.Equal(-50 - 2, mesh[12].position.x);
        Assert.Equal(-50, mesh[24].position.y);
        // The shadow's alpha is the effect's alpha times the text's: 128 * 128 / 255.
        Assert.Equal(64, mesh[0].color.a);
    }

    [Fact]
    public void NicerOutlineClampsItsDistanceAndCanIgnoreTheTextAlpha()
    {
        GameObject label = new GameObject("Label");
        Text text = label.AddComponent<Text>();
        text.color = new Color(1, 1, 1, 0.5f);
        NicerOutline outline = label.AddComponent<NicerOutline>();
        outline.effectDistance = new Vector2(900, -700);
        outline.useGraphicAlpha = false;
        Assert.Equal(new Vector2(600, -600), outline.effectDistance);
        Engine.Frames(1);
        // With useGraphicAlpha off the first copy keeps the effect's alpha of 128 instead of the
        // 64 that the text's half alpha gives.
        Assert.Equal(128, text.mesh[0].color.a);
        Assert.Equal(-50 + 600, text.mesh[0].position.x);
    }

    [Fact]
    public void EmptySpriteIsOneSharedWhitePixelMadeAgainOnceDestroyed()
    {
        Sprite sprite = EmptySprite.Get();
        Assert.Same(sprite, EmptySprite.Get());
        Assert.Equal(1, sprite.texture.width);
        Assert.Equal(Color.white, sprite.texture.GetPixel(0, 0));
        Object.Destroy(sprite);
        Assert.NotSame(sprite, EmptySprite.Get());
    }

    [Fact]
    public void AnimationSpeedStartsAtItsOffsetAndSamplesInUnscaledTime()
    {
        GameObject spinner = new GameObject("Spinner");
        AnimationSpeed speed = spinner.AddComponent<AnimationSpeed>();
        Animation anim = spinner.GetComponent<Animation>();
        anim.clip = new AnimationClip { name = "spin", length = 2 };
        speed.speed = 2;
        speed.offset = 0.25f;
        speed.realTimeScale = true;
        Time.timeScale = 0;
        Engine.Frames(10);

        Assert.Equal(2, anim["spin"].speed);
        // The offset of 0.25 of the 2-second clip gives 0.5, and ten frames of 0.02 seconds at
        // speed 2 add 0.4, so 0.9, checked to three decimals.
        Assert.Equal(0.5f + 10 * 0.02f * 2, anim["spin"].time, 3);
        Assert.False(anim.enabled);
    }

    [Fact]
    public void TargetHolderIsKeptAcrossASceneLoad()
    {
        Engine.RegisterScene("first", () =>
        {
            new GameObject("Holder").AddComponent<TargetHolder>();
            new GameObject("Other");
        });
        Engine.RegisterScene("second", () => { });
        Engine.LoadScene("first");
        Engine.Frames(1);
        TargetHolder holder = GameObject.Find("Holder").GetComponent<TargetHolder>();
        // The scene is only built at the end of the next frame, hence the Frames call after the
        // request.
        SceneManager.LoadScene("second");
        Engine.Frames(1);

        Assert.Equal("second", SceneManager.GetActiveScene().name);
        Assert.True(holder != null);
        Assert.Null(GameObject.Find("Other"));
    }
}
