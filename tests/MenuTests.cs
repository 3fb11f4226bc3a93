/*
 * Checks the menu scripts: quitting, slider and item labels that rewrite tk2d colour tags, the
 * menu item's glide-in intro and two material faders. Item builds an intro item placed at y 10
 * whose initialPosition is 0, -20.
 */
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void QuitGameQuitsTheApplication()
    {
        Make("Exit").AddComponent<ExitWhenCalled>().QuitGame();
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void SliderLabelDropsItsTagDimsBrightensOnSelectAndHoldsAgainstWrites()
    {
        var slider = Make("Volume").AddComponent<CRUIslider>();
        var label = Make("Label").AddComponent<tk2dTextMesh>();
        label.transform.parent = slider.transform;
        label.text = "^cf00fVolume";
        Run(0.05f);
        // The label's own tag is dropped and replaced by the dim ^c888f tag.
        Assert.Equal("^c888fVolume", label.text);

        slider.OnSelect();
        label.text = "Elsewhere";
        // Once selected, the slider writes the bright tag over any text set since, keeping its
        // stored label.
        Run(0.05f);
        Assert.Equal("^cffffVolume", label.text);
        slider.OnDeselect();
        Assert.Equal("^c888fVolume", label.text);
    }

    moveToPlace Item(float beginOffset)
    {
        var go = Make("Item", 0, 10);
        go.AddComponent<tk2dTextMesh>().text = "Play";
        // Inactive until its fields are set, as a scene is loaded before the scripts wake.
        go.SetActive(false);
        var place = go.AddComponent<moveToPlace>();
        place.initialPosition = new Vector3(0, -20, 0);
        place.time = 1;
        place.speed = 2;
        place.endSpeed = 1;
        place.beginOffset = beginOffset;
        place.canBedisabled = true;
        go.SetActive(true);
        return place;
    }

    [Fact]
    public void MenuItemHighlightsPausesWhileHoveredAndClickSubmits()
    {
        var item = Item(0);
        var trigger = item.gameObject.AddComponent<CrEventTrigger>();
        int submitted = 0;
        trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Submit, callback = e => submitted++ });
        var label = item.GetComponent<tk2dTextMesh>();
        Run(0.05f);
        Assert.Equal("^c888fPlay", label.text);

        trigger.OnSelect(new BaseEventData());
        Assert.Equal("^cffffPlay", label.text);
        trigger.OnDeselect(new BaseEventData());
        Assert.Equal("^c888fPlay", label.text);
        trigger.OnPointerEnter(new PointerEventData());
        Assert.Equal("^cffffPlay", label.text);
        // Pointer enter both brightens the label and pauses the intro; pointer exit undoes both.
        Assert.True(item.isPaused);
        trigger.OnPointerExit(new PointerEventData());
        Assert.Equal("^c888fPlay", label.text);
        Assert.False(item.isPaused);

        trigger.OnPointerEnter(new PointerEventData());
        // A click sends the Submit entry once and leaves the item unpaused even though the pointer
        // has not exited.
        trigger.OnPointerClick(new PointerEventData());
        Assert.Equal(1, submitted);
        Assert.False(item.isPaused);
    }

    [Fact]
    public void FaderFadesInUnscaledTimeAndHoldsOnlyTheFirstFadeIn()
    {
        var renderer = Make("Fader").AddComponent<Renderer>();
        renderer.sharedMaterial = new Material();
        var fader = renderer.gameObject.AddComponent<fadeFader>();
        fader.fromColor = Color.black;
        fader.toColor = Color.red;
        fader.startTimer = 0.5f;
        // With timeScale 0 the fade still advances, so it runs on unscaled time; it writes to an
        // instance material, leaving the shared one white.
        Time.timeScale = 0;
        Run(1);
        var dark = renderer.material.color;
        Assert.InRange(dark.g, 0.3, 0.4);
        Assert.Equal(Color.white, renderer.sharedMaterial.color);

        renderer.SendMessage("MakeLight");
        Run(0.4f);
        // After MakeLight the colour holds for 0.4 seconds and then reaches red within three more.
        Assert.Equal(dark, renderer.material.color);
        Run(3);
        Assert.InRange(renderer.material.color.r, 0.9, 1);
        Assert.InRange(renderer.material.color.g, 0, 0.05);

        renderer.SendMessage("MakeDark");
        Run(0.5f);
        var r = renderer.material.color.r;
        renderer.SendMessage("MakeLight");
        Run(0.05f);
        // A later MakeDark followed by MakeLight brightens at once, so only the first fade in
        // holds.
        Assert.True(renderer.material.color.r > r);
    }

    [Fact]
    public void TitleFadesUpToMaxFadeAndDownWhenToldTo()
    {
        var renderer = Make("Title").AddComponent<Renderer>();
        renderer.sharedMaterial = new Material();
        var title = renderer.gameObject.AddComponent<fadeTitle>();
        title.minFade = 0.2f;
        title.maxFade = 1;
        Run(1f / 60);
        // One frame in, _Modulus starts near minFade 0.2 and rises to maxFade 1 within three
        // seconds.
        Assert.InRange(renderer.sharedMaterial.GetFloat("_Modulus"), 0.2, 0.3);
        Run(3);
        Assert.Equal(1, renderer.sharedMaterial.GetFloat("_Modulus"));
        Assert.True(title.fadedIn);

        title.shouldFadeOut = true;
        Run(4);
        // With shouldFadeOut set, it falls below minFade toward 0 and fadedIn clears.
        Assert.InRange(renderer.sharedMaterial.GetFloat("_Modulus"), 0, 0.1);
        Assert.False(title.fadedIn);
    }

    [Fact]
    public void MenuIntroWaitsGlidesIntoPlaceAndBobs()
    {
        var item = Item(0.5f);
        var label = item.GetComponent<tk2dTextMesh>();
        // With beginOffset 0.5 the label starts clear, and after 0.4 seconds the item is five
        // units from initialPosition.
        Assert.Equal(Color.clear, label.color);
        Run(0.4f);
        Assert.Equal(5, Vector3.Distance(item.transform.localPosition, item.initialPosition), 3);

        Run(0.6f);
        Assert.InRange(item.transform.localPosition.y, -20, 10);
        Run(0.6f);
        Assert.True(item.done);
        // After 1.6 seconds the item is done and bobs within 0.3 of its placed height of 10.
        Assert.InRange(item.transform.localPosition.y, 9.7, 10.3);
        Assert.True(label.color.r > 0.5f);

        item.isPaused = true;
        Run(2);
        var paused = item.transform.localPosition;
        Run(0.5f);
        // While paused the position stops changing.
        Assert.Equal(paused, item.transform.localPosition);
    }

    [Fact]
    public void AnyButtonOrTenSecondsSkipsTheIntroAndMakeDarkMakeLightReplaysIt()
    {
        var item = Item(5);
        var onlyOnce = Item(100);
        onlyOnce.onlyOnce = true;
        ReInput.controllers.PressAnyButton();
        Run(1f / 60);
        // Pressing any button puts the item at y 10 in one frame.
        Assert.Equal(new Vector3(0, 10, 0), item.transform.localPosition);

        item.SendMessage("MakeDark");
        Run(1);
        var dark = item.transform.localPosition;
        Run(0.5f);
        // After MakeDark the item stops moving, and MakeLight restarts the intro five units from
        // initialPosition.
        Assert.Equal(dark, item.transform.localPosition);
        item.SendMessage("MakeLight");
        Run(1f / 60);
        Assert.Equal(5, Vector3.Distance(item.transform.localPosition, item.initialPosition), 3);

        Assert.NotEqual(new Vector3(0, 10, 0), onlyOnce.transform.localPosition);
        Run(9);
        // About 10.5 seconds in, well before its 100-second offset, the onlyOnce item is in place,
        // as the ten-second skip allows.
        Assert.InRange(onlyOnce.transform.localPosition.y, 9.7, 10.3);
    }
}
