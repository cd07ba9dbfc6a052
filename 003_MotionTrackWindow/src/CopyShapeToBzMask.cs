/*
 * Copies mask shapes from a source effect on the selected timeline event into a newly added Bezier
 * masking effect. The first constructor finds a shape parameter, either custom or string, and
 * picks keyframed or single-value copying from whether it is animated. It can then select the new
 * effect by the index the copy method returns. The second constructor reads four 2D corner
 * parameters and passes them to CopyMotionTracks.CopyToBzMasking. Each shape goes through
 * Utilities.AutoFitBezierCurve, is encoded, and is written to that mask's parameters, whose names
 * end in the mask's index; the copy methods fill at most five masks (indexes 0 to 4).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScriptPortal.Vegas;

namespace MotionTrackWindow
{
  class CopyShapeToBzMask
  {
    /// <summary>
    /// Set only by the first constructor and read by the copy methods, so those methods rely on
    /// that constructor having run first.
    /// </summary>
    private Vegas myVegas;
    /// <summary>
    /// The event that receives the new masking effect; it stays null if no event was found, and no
    /// copy method runs in that case.
    /// </summary>
    private VideoEvent myEvent;
    private OFXCustomParameter myCurveSource;
    private OFXStringParameter myCurveString;

    /// <summary>
    /// Chosen from the source effect's id in the first constructor; undefined makes both copy
    /// methods return -1.
    /// </summary>
    internal enum Source
    {
      FromSmartMask,
      FromMocha,
      undefined,
    };

    /// <summary>
    /// sourceParam names one parameter on the source effect that may be either a custom or a string
    /// parameter; the copy is routed by which type it turns out to be.
    /// </summary>
    internal CopyShapeToBzMask(Vegas vegas, string sourceFx, string sourceParam, bool selectBzFx = true)
    {
      myVegas = vegas;

      // Returning here leaves the fields unset and adds no effect.
      myEvent = Utilities.GetSelectedEventNearestToCursor(vegas);
      if (myEvent == null)
      {
        Vegas.COM.LogEvent("No valid timeline event.");
        return;
      }


      // Only the first effect whose plugin UniqueID matches sourceFx is used, compared with a
      // culture-sensitive ordinal-free comparison.
      List<Effect> effects = myEvent.Effects.Where(x => x.PlugIn.UniqueID.Equals(sourceFx, StringComparison.CurrentCulture)).ToList();

      if (effects.Count < 1)
      {
        Vegas.COM.LogEvent("No valid FX on event.");
        return;
      }

      Effect oSourceFx = effects[0];


      Source eSource = Source.undefined;
      if (sourceFx == Utilities.smartMaskFxId)
      {
        eSource = Source.FromSmartMask;
      }
      else if (sourceFx == Utilities.mochaFxId)
      {
        eSource = Source.FromMocha;
      }


      // Keeps 0 if neither cast below succeeds, since no copy method runs then.
      long trackFxIndex = 0;
      // The same parameter is looked up twice and cast to each type; the custom parameter is
      // tested first.
      myCurveSource = oSourceFx.OFXEffect.FindParameterByName(sourceParam) as OFXCustomParameter;
      myCurveString = oSourceFx.OFXEffect.FindParameterByName(sourceParam) as OFXStringParameter;
      if (myCurveSource != null)
      {
        if (myCurveSource.IsAnimated)
        {
          trackFxIndex = copyShapeKeyframe(eSource, myCurveSource, null);
        }
        else
        {
          trackFxIndex = copyShapeGlobal(eSource, myCurveSource, null);
        }
      } else if (myCurveString != null)
      {
        if (myCurveString.IsAnimated)
        {
          trackFxIndex = copyShapeKeyframe(eSource, null, myCurveString);
        }
        else
        {
          trackFxIndex = copyShapeGlobal(eSource, null, myCurveString);
        }
      }

      // The copy methods return -1 when they write nothing; a selection failure is only logged, so
      // the mask already added stays in place.
      if (selectBzFx)
      {
        // select new FX
        try
        {
          Vegas.COM.SetSelectedEventFxId(trackFxIndex);
        }
        catch (Exception ex)
        {
          Vegas.COM.LogEvent($"Warning: FX selection failed: {ex.Message}");
        }
      }
    }


    //========


    internal CopyShapeToBzMask(Vegas vegas, 
      string sourceFx, 
      string[] cornerParams,
      bool selectBzFx = true)
    {
      // This constructor uses a local event and does not set the fields, so the private copy
      // methods must not be called from it.
      VideoEvent oEvent = Utilities.GetSelectedEventNearestToCursor(vegas);
      if (oEvent == null)
      {
        Vegas.COM.LogEvent("No valid timeline event.");
        return;
      }


      List<Effect> effects = oEvent.Effects.Where(x => x.PlugIn.UniqueID.Equals(sourceFx, StringComparison.CurrentCulture)).ToList();
      if (effects.Count < 1)
      {
        Vegas.COM.LogEvent("No valid FX on event.");
        return;
      }

      Effect oDewarpingFx = effects[0];
      OFXEffect ofxDewarpFx = oDewarpingFx.OFXEffect;


      // Exactly four corners are read, so cornerParams needs at least four names; a name that is
      // not a 2D parameter leaves a null entry.
      OFXDouble2DParameter[] ofxParams = new OFXDouble2DParameter[4];
      for (int i=0; i<4; ++i)
      {
        ofxParams[i] = ofxDewarpFx.FindParameterByName(cornerParams[i]) as OFXDouble2DParameter;
      }


      // The new effect and every value written into it fall inside one undo step named "AddMask".
      using (UndoBlock undo = new UndoBlock(vegas.Project, "AddMask"))
      {
        PlugInNode bzMaskFxPlugin = vegas.VideoFX.FindChildByUniqueID(Utilities.bzMaskingFxId);
        Effect bzMaskFx = oEvent.Effects.AddEffect(bzMaskFxPlugin);

        // add mask
        int maskNo = 0;
        CopyMotionTracks.CopyToBzMasking(ofxParams, 
          GtModelAlgorithm.Homography,
          oEvent.Start,
          new OFXInteger2D { X = vegas.Project.Video.Width, Y = vegas.Project.Video.Height },
          sourceFx,
          bzMaskFx,
          maskNo,
          oEvent.Start,
          true,
          true);
      }
    }

    /// <summary>
    /// With time null the values are written as static values; otherwise they become keyframes at
    /// that time, and the animation flag is set to match.
    /// </summary>
    private void copyToBzMask(Effect bzMaskFx, int maskNo, Utilities.AnchorData[] anchors, Timecode time = null)
    {
      string sMaskNo = maskNo.ToString();
      OFXBooleanParameter bzParamEnabled = bzMaskFx.OFXEffect.FindParameterByName($"Enable_{sMaskNo}") as OFXBooleanParameter;
      OFXBooleanParameter bzParamAnimated = bzMaskFx.OFXEffect.FindParameterByName($"CurveAnimation_{sMaskNo}") as OFXBooleanParameter;
      OFXChoiceParameter bzParamTrackMode = bzMaskFx.OFXEffect.FindParameterByName($"ModeTrk_{sMaskNo}") as OFXChoiceParameter;
      OFXChoiceParameter bzParamType = bzMaskFx.OFXEffect.FindParameterByName($"Type_{sMaskNo}") as OFXChoiceParameter;
      OFXCustomParameter bzParamAnchor = bzMaskFx.OFXEffect.FindParameterByName($"AnchorList_{sMaskNo}") as OFXCustomParameter;
      OFXDoubleParameter bzParamWidth = bzMaskFx.OFXEffect.FindParameterByName($"Width_{sMaskNo}") as OFXDoubleParameter;
      OFXDoubleParameter bzParamHeight = bzMaskFx.OFXEffect.FindParameterByName($"Height_{sMaskNo}") as OFXDoubleParameter;
      OFXDouble2DParameter bzParamLocation = bzMaskFx.OFXEffect.FindParameterByName($"Location_{sMaskNo}") as OFXDouble2DParameter;
      OFXDouble2DParameter bzParamAnchorScale = bzMaskFx.OFXEffect.FindParameterByName($"AnchorScale_{sMaskNo}") as OFXDouble2DParameter;

      double sizeX, sizeY;
      OFXDouble2D centerPt = new OFXDouble2D();
      // The fit returns the anchors together with a size (sizeX, sizeY) and a location
      // (centerPt). Width, Height and AnchorScale all receive the same size pair.
      anchors = Utilities.AutoFitBezierCurve(anchors, out sizeX, out sizeY, out centerPt.X, out centerPt.Y);

      if (time == null)
      {
        bzParamAnchor.Value = Utilities.EncodeAnchorData4BzmaskingPlugin(anchors);
        bzParamWidth.Value = sizeX;
        bzParamHeight.Value = sizeY;
        bzParamAnchorScale.Value = new OFXDouble2D { X = sizeX, Y = sizeY };
        bzParamLocation.Value = centerPt;
      }
      else
      {
        bzParamAnchor.SetValueAtTime(time, Utilities.EncodeAnchorData4BzmaskingPlugin(anchors));
        bzParamWidth.SetValueAtTime(time, sizeX);
        bzParamHeight.SetValueAtTime(time, sizeY);
        bzParamAnchorScale.SetValueAtTime(time, new OFXDouble2D { X = sizeX, Y = sizeY });
        bzParamLocation.SetValueAtTime(time, centerPt);
      }

      // Enabled, track mode and type are written without a time, so they apply to the whole mask
      // whether or not its shape is keyframed.
      bzParamEnabled.Value = true;
      // Choices are picked by their Index, not by position in the array; Array.Find yields null if
      // no choice carries that index.
      bzParamTrackMode.Value = Array.Find(bzParamTrackMode.Choices, x => x.Index == 2);
      bzParamType.Value = Array.Find(bzParamType.Choices, x => x.Index == 3);
      bzParamAnimated.Value = time != null;
    }

    /// <summary>
    /// Adds one masking effect and returns its index, or -1 for an undefined source.
    /// </summary>
    private long copyShapeKeyframe(Source eSource, OFXCustomParameter oCurveSource, OFXStringParameter oCurveString)
    {

      List<Utilities.AnchorData[]> compPointGroups;
      Effect maskFx = null;


      // The effect is added before the source is checked, so the undefined case returns -1 with
      // the effect already added inside this undo block.
      using (UndoBlock undo = new UndoBlock(myVegas.Project, "AddMask"))
      {
        PlugInNode bzMaskFxPlugin = myVegas.VideoFX.FindChildByUniqueID(Utilities.bzMaskingFxId);
        maskFx = myEvent.Effects.AddEffect(bzMaskFxPlugin);


        switch (eSource)
        {
          case Source.FromMocha:
            foreach (OFXStringKeyframe kf in oCurveString.Keyframes)
            {
              // Each source keyframe's JSON is decoded against the project frame size into point
              // groups, and group n goes to mask slot n at that keyframe's time.
              compPointGroups = Utilities.DecodeJson4BzmaskingPlugin(kf.Value, myVegas.Project.Video.Width, myVegas.Project.Video.Height);
              int maskCount = 0;
              foreach (Utilities.AnchorData[] pointGroup in compPointGroups)
              {
                copyToBzMask(maskFx, maskCount, pointGroup, kf.Time);
                ++maskCount;
                // Example: after the fifth group maskCount becomes 5, which is greater than 4, so
                // slots 0 to 4 are filled and later groups are dropped.
                if (maskCount>4)
                {
                  break;
                }
              }
            }
            break;

          case Source.FromSmartMask:
            // Five-slot caches shared across all keyframes, so each slot's parameters are looked
            // up, and its static settings written, only once, at the first keyframe that reaches
            // that slot.
            OFXBooleanParameter[] bzParamEnabled = new OFXBooleanParameter[5];
            OFXBooleanParameter[] bzParamAnimated = new OFXBooleanParameter[5];
            OFXCustomParameter[] bzParamAnchor = new OFXCustomParameter[5];
            OFXChoiceParameter[] bzParamTrackMode = new OFXChoiceParameter[5];
            OFXChoiceParameter[] bzParamType = new OFXChoiceParameter[5];
            OFXDoubleParameter[] bzParamWidth = new OFXDoubleParameter[5];
            OFXDoubleParameter[] bzParamHeight = new OFXDoubleParameter[5];
            OFXDouble2DParameter[] bzParamLocation = new OFXDouble2DParameter[5];
            OFXDouble2DParameter[] bzParamAnchorScale = new OFXDouble2DParameter[5];



            foreach (OFXCustomKeyframe kf in oCurveSource.Keyframes)
            {
              // Contours from all groups are laid out in order into consecutive slots; for
              // example, groups of 2 and 3 contours fill slots 0–1 and 2–4.
              List<List<List<Utilities.AnchorData>>> contourGroups = Utilities.DecodeAnchorData(kf.Value);


              int maskCount = 0;
              foreach (List<List<Utilities.AnchorData>> contourGroup in contourGroups)
              {
                foreach (List<Utilities.AnchorData> contour in contourGroup)
                {
                  // This break leaves only the inner loop; later groups still run but stop at
                  // once, so no slot beyond 4 is written.
                  if (maskCount==5)
                  {
                    break;
                  }

                  if (bzParamEnabled[maskCount] == null)
                  {
                    bzParamEnabled[maskCount] = maskFx.OFXEffect.FindParameterByName($"Enable_{maskCount}") as OFXBooleanParameter;
                    bzParamEnabled[maskCount].Value = true;
                  }

                  if (bzParamAnimated[maskCount] == null)
                  {
                    bzParamAnimated[maskCount] = maskFx.OFXEffect.FindParameterByName($"CurveAnimation_{maskCount}") as OFXBooleanParameter;
                    // A source with a single keyframe leaves the animation flag off even though
                    // its shape is written as a keyframe.
                    bzParamAnimated[maskCount].Value = oCurveSource.Keyframes.Count > 1;
                  }

                  if (bzParamAnchor[maskCount] == null)
                  {
                    bzParamAnchor[maskCount] = maskFx.OFXEffect.FindParameterByName($"AnchorList_{maskCount}") as OFXCustomParameter;
                  }

                  if (bzParamTrackMode[maskCount] == null)
                  {
                    bzParamTrackMode[maskCount] = maskFx.OFXEffect.FindParameterByName($"ModeTrk_{maskCount}") as OFXChoiceParameter;
                    bzParamTrackMode[maskCount].Value = Array.Find(bzParamTrackMode[maskCount].Choices, x => x.Index == 2);
                  }

                  if (bzParamType[maskCount] == null)
                  {
                    bzParamType[maskCount] = maskFx.OFXEffect.FindParameterByName($"Type_{maskCount}") as OFXChoiceParameter;
                    bzParamType[maskCount].Value = Array.Find(bzParamType[maskCount].Choices, x => x.Index == 3);
                  }

                  if (bzParamWidth[maskCount] == null)
                  {
                    bzParamWidth[maskCount] = maskFx.OFXEffect.FindParameterByName($"Width_{maskCount}") as OFXDoubleParameter;
                  }

                  if (bzParamHeight[maskCount] == null)
                  {
                    bzParamHeight[maskCount] = maskFx.OFXEffect.FindParameterByName($"Height_{maskCount}") as OFXDoubleParameter;
                  }

                  if (bzParamLocation[maskCount] == null)
                  {
                    bzParamLocation[maskCount] = maskFx.OFXEffect.FindParameterByName($"Location_{maskCount}") as OFXDouble2DParameter;
                  }

                  if (bzParamAnchorScale[maskCount] == null)
                  {
                    bzParamAnchorScale[maskCount] = maskFx.OFXEffect.FindParameterByName($"AnchorScale_{maskCount}") as OFXDouble2DParameter;
                  }

                  double sizeX, sizeY;
                  OFXDouble2D centerPt = new OFXDouble2D();
                  Utilities.AnchorData[] anchors = Utilities.AutoFitBezierCurve(contour.ToArray(), out sizeX, out sizeY, out centerPt.X, out centerPt.Y);


                  // Writing at kf.Time turns each source keyframe into a keyframe on the mask, so
                  // the mask follows the source's timing.
                  bzParamAnchor[maskCount].SetValueAtTime(kf.Time, Utilities.EncodeAnchorData4BzmaskingPlugin(anchors));
                  bzParamWidth[maskCount].SetValueAtTime(kf.Time, sizeX);
                  bzParamHeight[maskCount].SetValueAtTime(kf.Time, sizeY);
                  bzParamAnchorScale[maskCount].SetValueAtTime(kf.Time, new OFXDouble2D { X = sizeX, Y = sizeY });
                  bzParamLocation[maskCount].SetValueAtTime(kf.Time, centerPt);

                  ++maskCount;
                }
              }
            }
            break;

          default:
            return -1;
        }
      }

      // Returns the position of the new effect in the event's effect list, which the first
      // constructor passes on for selection.
      return maskFx == null ? -1 : maskFx.Index;
    }

    /// <summary>
    /// Writes one static shape per contour; only the smart-mask source is handled, and any other
    /// source returns -1 before an effect is added.
    /// </summary>
    private long copyShapeGlobal(Source eSource, OFXCustomParameter oCurveSource, OFXStringParameter oCurveString)
    {
      if (eSource != Source.FromSmartMask)
      {
        return -1;
      }

      // Decoded before the undo block, so nothing is added to the project if decoding throws.
      List<List<List<Utilities.AnchorData>>> contourGroups = Utilities.DecodeAnchorData(oCurveSource.Value);
      Effect maskFx = null;

      using (UndoBlock undo = new UndoBlock(myVegas.Project, "AddMask"))
      {
        PlugInNode bzMaskFxPlugin = myVegas.VideoFX.FindChildByUniqueID(Utilities.bzMaskingFxId);
        maskFx = myEvent.Effects.AddEffect(bzMaskFxPlugin);

        int maskCount = 0;
        foreach (List<List<Utilities.AnchorData>> contourGroup in contourGroups)
        {
          foreach (List<Utilities.AnchorData> contour in contourGroup)
          {
            // As in the keyframed path, the break exits only the inner loop, so at most five
            // contours become masks.
            if (maskCount == 5)
            {
              break;
            }

            OFXBooleanParameter bzParamEnabled = maskFx.OFXEffect.FindParameterByName($"Enable_{maskCount}") as OFXBooleanParameter;
            OFXCustomParameter bzParamAnchor = maskFx.OFXEffect.FindParameterByName($"AnchorList_{maskCount}") as OFXCustomParameter;
            OFXChoiceParameter bzParamTrackMode = maskFx.OFXEffect.FindParameterByName($"ModeTrk_{maskCount}") as OFXChoiceParameter;
            OFXChoiceParameter bzParamType = maskFx.OFXEffect.FindParameterByName($"Type_{maskCount}") as OFXChoiceParameter;
            OFXDoubleParameter bzParamWidth = maskFx.OFXEffect.FindParameterByName($"Width_{maskCount}") as OFXDoubleParameter;
            OFXDoubleParameter bzParamHeight = maskFx.OFXEffect.FindParameterByName($"Height_{maskCount}") as OFXDoubleParameter;
            OFXDouble2DParameter bzParamLocation = maskFx.OFXEffect.FindParameterByName($"Location_{maskCount}") as OFXDouble2DParameter;
            OFXDouble2DParameter bzParamAnchorScale = maskFx.OFXEffect.FindParameterByName($"AnchorScale_{maskCount}") as OFXDouble2DParameter;
            OFXBooleanParameter bzParamAnimated = maskFx.OFXEffect.FindParameterByName($"CurveAnimation_{maskCount}") as OFXBooleanParameter;
            OFXBooleanParameter bzParamEdit = maskFx.OFXEffect.FindParameterByName($"EditMode_{maskCount}") as OFXBooleanParameter;
            OFXChoiceParameter bzParamOperation = maskFx.OFXEffect.FindParameterByName($"EditTool_{maskCount}") as OFXChoiceParameter;


            double sizeX, sizeY;
            OFXDouble2D centerPt = new OFXDouble2D();
            // The fit gives both the anchors and the size and center written below; Width, Height
            // and AnchorScale all receive the same size pair.
            Utilities.AnchorData[] anchors = Utilities.AutoFitBezierCurve(contour.ToArray(), out sizeX, out sizeY, out centerPt.X, out centerPt.Y);

            // Plain Value assignments, so each mask holds one static shape with no keyframes.
            bzParamAnchor.Value = Utilities.EncodeAnchorData4BzmaskingPlugin(anchors);
            bzParamTrackMode.Value = Array.Find(bzParamTrackMode.Choices, x => x.Index == 2);
            bzParamType.Value = Array.Find(bzParamType.Choices, x => x.Index == 3);

            bzParamEnabled.Value = true;
            bzParamWidth.Value = sizeX;
            bzParamHeight.Value = sizeY;
            bzParamAnchorScale.Value = new OFXDouble2D { X = sizeX, Y = sizeY };
            bzParamLocation.Value = centerPt;

            ++maskCount;
          }
        }
      }

      // Same return rule as the keyframed path: the index used by the first constructor to select
      // the effect.
      return maskFx == null ? -1 : maskFx.Index;

    }
  }

}
