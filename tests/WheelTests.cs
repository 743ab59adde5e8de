/*
 * Checks that holding the arrow keys spins the wheel's rigidbody and writes a motion amount to its
 * renderer material. The amount grows while a key is held and is clamped at plus or minus 0.25.
 * Also checks that MaterialFactory keeps one material per shader name until it is disposed.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class WheelTests : SceneTest
{
    //! 上矢印で正、下矢印で負のモーション量、±0.25で止まる
    [Fact]
    public void ArrowKeysSpinTheWheelAndSetTheMotionAmount()
    {
        GameObject wheel = new GameObject("Wheel");
        // The object stays inactive while the components and fields are set, so the controller's
        // Awake and OnEnable run only at activation, with the acceleration and renderer already
        // assigned.
        wheel.SetActive(false);
        Rigidbody body = wheel.AddComponent<Rigidbody>();
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 30f;
        controller.motionVectorRenderer = wheel.AddComponent<Renderer>();
        wheel.SetActive(true);
        Material material = controller.motionVectorRenderer.material;

        EngineHost.Frames(5);
        Assert.Equal(0f, material.GetFloat("_MotionAmount"));
        EngineHost.SetKey(KeyCode.UpArrow, true);
        EngineHost.Frames(10);
        float amount = material.GetFloat("_MotionAmount");
        Assert.True(amount > 0f);
        EngineHost.Frames(10);
        Assert.True(material.GetFloat("_MotionAmount") > amount);
        // After 250 frames with the up arrow held, the amount is held at 0.25 while the angular
        // velocity on x has reached -100.
        EngineHost.Frames(230);
        Assert.Equal(0.25f, material.GetFloat("_MotionAmount"));
        Assert.Equal(-100f, body.angularVelocity.x, 3);

        EngineHost.SetKey(KeyCode.UpArrow, false);
        EngineHost.SetKey(KeyCode.DownArrow, true);
        // It takes 450 frames of the down arrow to reverse the spin through zero and reach the
        // -0.25 clamp.
        EngineHost.Frames(450);
        Assert.Equal(-0.25f, material.GetFloat("_MotionAmount"));
    }

    //! シェーダーごとに一つ、破棄後は作り直す、無いシェーダーは例外
    [Fact]
    public void MaterialFactoryCachesOneMaterialPerShaderUntilDispose()
    {
        MaterialFactory factory = new MaterialFactory();
        Material material = factory.Get("Custom/EffectCircle");
        Assert.Same(material, factory.Get("Custom/EffectCircle"));
        Assert.Equal("PostFX - EffectCircle", material.name);
        Assert.Equal(HideFlags.DontSave, material.hideFlags);
        // A shader name that can't be found throws ArgumentException rather than returning null.
        Assert.Throws<ArgumentException>(() => factory.Get("Custom/Missing"));

        factory.Dispose();
        // Dispose destroys the cached material, so the next Get builds a new one.
        Assert.True(material == null);
        Assert.NotSame(material, factory.Get("Custom/EffectCircle"));
    }
}
