/*
 * Pastes processing blocks, branches and mixed sets from the clipboard into the workspace, and
 * draws new branches from nodes or vertices. Both paste methods turn the compiler off for their
 * whole run and back on in a finally. They check the clipboard formats in a fixed order: block,
 * then branch, then multiple. They hold _addToSelectionOnItemAdd true only while model items are
 * being created. Paste shifts copies down from their original place, while PasteToPoint moves them
 * so their top-left lands at a given point. Wiring starts with StartBranch_FromNode or
 * StartBranch_FromVertex, which fill the paired NewBranchSources and NewBranchTargets lists and
 * enter wire mode; EndBranch or CancelBranch then build the model branches and may leave wire
 * mode.
 */
#region Using Directives

using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Constants;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.BridaNix.DnD;
using Elsalix.ElsalixFrame.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Managers;
#endregion End Using Directives

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// This class represents the view model for the ProcessingWorkspace.
    /// </summary>
    public partial class ProcessingWorkspace_VM : ViewModelBase, IDropTarget
    {
        #region Commands!!

        #region Paste

        /// <summary>
        /// Paste an object from the clipboard
        /// </summary>
        public void Paste()
        {
            // The whole paste runs inside this try so the finally re-enables the compiler on every
            // exit, including the early returns taken when the clipboard data is not of the
            // expected type.
            try
            {
                VMLocator.ConfigurationStatic.EnableCompiler(false);
                // Is there a Node In the clipboard
                if (System.Windows.Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Block()))
                {
                    // A null result from getClipboardData means nothing is pasted for this format.
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Block());
                    if (clipData != null)
                    {
                        // Data that is not a Block is ignored, and the return below still passes
                        // through the outer finally.
                        Elsalix.Rooster.Model.Block clipboardBlock = clipData.Data as Elsalix.Rooster.Model.Block;
                        if (clipboardBlock == null)
                        {
                            return;
                        }

                        // cover the case where the user selected a Block and then copied & pasted a Block. 
                        // this can currently only apply if the user pastes into the block's label.
                        // The ProcessingClipData.IsBlockInBlock condition is cut off in the Processing Window's paste handlers, so we don't need to worry about that case here
                        bool blockHandled = false;
                        // A paste into an existing block happens only when exactly one item is
                        // selected and it is a Block_VM. With zero selected items, several, or a
                        // selection that is not a block, a new block is created instead.
                        if (SelectionManager.CurrentSelection.Count == 1 && SelectionManager.CurrentSelection[0] is Block_VM)
                        {
                            Elsalix.Rooster.Model.Block selectedBlock = (SelectionManager.CurrentSelection[0] as Block_VM).Block;
                            // IsPasteCompatible chooses between pasting into the selected block
                            // and creating a separate copy. When it returns false, blockHandled
                            // stays false and the new-block path below runs.
                            if (selectedBlock != null && selectedBlock.IsPasteCompatible(clipboardBlock))
                            {
                                PresentationHelper.ShowBusyCursor(() =>
                                {
                                    selectedBlock.Paste(clipboardBlock);
                                });
                                
                                blockHandled = true;
                            }
                        }

                        if (!blockHandled)
                        {
                            // The copy is placed one clip height below the original, so it does
                            // not cover its source. For example, a clip 4 grid units tall with the
                            // block at Y 10 gives Y 14. The shift is written into the clipboard
                            // block itself before creation.
                            double pastingOffset = clipData.Height_GridUnits;
                            clipboardBlock.Y += pastingOffset;
                            PresentationHelper.ShowBusyCursor(() =>
                            {
                                try
                                {
                                    // The flag is true only while the copy is created and is
                                    // cleared in the finally below, even if CreateBlockFromCopy
                                    // throws.
                                    _addToSelectionOnItemAdd = true;
                                    // Clearing the selection before creation means the previous
                                    // selection is not kept next to the pasted item.
                                    SelectionManager.DeselectAll();
                                    // Create a branch, the model will do the rest
                                    if (Model.Block.CreateBlockFromCopy(_configManager, clipboardBlock, clipData.X_Original, clipData.Y_Original))
                                    {
                                        // Visibility is adjusted only when CreateBlockFromCopy
                                        // reports success, so a refused copy leaves the view where
                                        // it is.
                                        ensurePasteItemVisibility(clipData, pastingOffset);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Errors inside the busy-cursor action are reported here and
                                    // do not reach the outer catch.
                                    GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.Paste()", ex);
                                }
                                finally
                                {
                                    _addToSelectionOnItemAdd = false;
                                }
                            });
                        }
                    }
                }
                else if (System.Windows.Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Branch()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Branch());
                    if (clipData != null)
                    {
                        Elsalix.Rooster.Model.Branch clipboardBranch = clipData.Data as Elsalix.Rooster.Model.Branch;
                        if (clipboardBranch == null)
                        {
                            return;
                        }
                        // A single branch always moves down by exactly one grid unit, not by the
                        // clip height that blocks use.
                        double pastingOffset = 1.0;
                        PresentationHelper.ShowBusyCursor(() =>
                        {
                            try
                            {
                                _addToSelectionOnItemAdd = true;
                                SelectionManager.DeselectAll();
                                // Offset the vertices down a bit
                                List<Point> branchPoints = new List<Point>();
                                foreach (Vertex vertex in clipboardBranch.Vertices)
                                {
                                    // The expression vertex.Y += pastingOffset both shifts the
                                    // clipboard vertex and yields the new value, so each point is
                                    // one unit lower. For example, a vertex at (3, 5) becomes the
                                    // point (3, 6).
                                    branchPoints.Add(new Point(vertex.X, vertex.Y += pastingOffset));
                                }

                                // Null is passed where CreateNewBranch_FromNode passes the source
                                // and target nodes, so the pasted branch starts unattached and is
                                // placed only by its shifted points.
                                Elsalix.Rooster.Model.Branch newBranch = new Elsalix.Rooster.Model.Branch(_configManager, null, null, null, branchPoints);

                                // Add any connections the branch terminals had to the matching branch
                                Branch_VM targetBranch = GetMatchingBranch(newBranch);
                                if (targetBranch != null)
                                {
                                    targetBranch.CheckPastedBranchForTerminalConnections();
                                }
                                // Unlike the block path, visibility is adjusted after any branch
                                // creation that did not throw.
                                ensurePasteItemVisibility(clipData, pastingOffset);
                            }
                            catch (Exception ex)
                            {
                                GH.Oops("Model", "Branch", "new Branch", "Called from within the ProcessingWorkspace.Paste()", ex);
                            }
                            finally
                            {
                                _addToSelectionOnItemAdd = false;
                            }
                        });
                    }
                }
                else if (System.Windows.Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Multiple()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Multiple());
                    if (clipData != null)
                    {
                        PresentationHelper.ShowBusyCursor(() =>
                        {
                            try
                            {
                                _addToSelectionOnItemAdd = true;
                                SelectionManager.DeselectAll();
                                // The multiple format carries an ArrayList of ProcessingClipItem
                                // entries, each holding a block or a branch together with its
                                // original coordinates.
                                ArrayList multipleClipData = clipData.Data as ArrayList;
                                // Every item in the set shifts by the same clip height, which
                                // keeps their relative layout.
                                double pastingOffset = clipData.Height_GridUnits;
                                bool pasted = false;
                                List<Elsalix.Rooster.Model.Branch> newBranches = new List<Elsalix.Rooster.Model.Branch>();
                                foreach (Object obj in multipleClipData)
                                {
                                    ProcessingClipItem item = obj as ProcessingClipItem;
                                    // The first entry that is not a ProcessingClipItem ends the
                                    // loop. Entries after it are not pasted, while anything
                                    // already created stays.
                                    if (item == null)
                                    {
                                        break;
                                    }

                                    if (item.Data is Elsalix.Rooster.Model.Block)
                                    {
                                        Elsalix.Rooster.Model.Block clipboardBlock = item.Data as Elsalix.Rooster.Model.Block;
                                        // The block type is resolved from its ID only to drive the
                                        // limit checks below.
                                        BLOCK_TYPE blockType = Model_IDConverters.GetBlockTypeFromBlockTypeId(clipboardBlock.BlockTypeID);
                                        // The offset is applied before the checks, so a block
                                        // rejected below still has its clipboard Y shifted.
                                        clipboardBlock.Y += pastingOffset;
                                        // All four conditions must hold. CanPasteBlock must allow
                                        // the block. It must not be a distributed program bus when
                                        // one is already present. It must not be a pager or paging
                                        // station when the station count has reached
                                        // GetMaxPagingResources. It must not be voice detect or a
                                        // delay type when CanAddDelayChannel is false. A block
                                        // that fails any of them is skipped without a message.
                                        if (Model.Block.CanPasteBlock(VMLocator.ConfigurationStatic.ConfigManager, clipboardBlock)
                                            && !(blockType == BLOCK_TYPE.DIST_PROG_BUS && VMLocator.ConfigurationStatic.ConfigManager.IsDistributedProgramBusPresent)
                                            && !((blockType == BLOCK_TYPE.PAGER1 || blockType == BLOCK_TYPE.PAGING_STATION) && VMLocator.ConfigurationStatic.ConfigManager.PagingManager.Stations.Count >= UIConstants.GetMaxPagingResources()) //  block type is paging and the limit has been exceeded
                                            && !((blockType == BLOCK_TYPE.VOICE_DETECT || blockType == BLOCK_TYPE.DELAY_SIMPLE || blockType == BLOCK_TYPE.DELAY_DISTANCE || blockType == BLOCK_TYPE.DELAY_VIDEO) && !_configManager.CanAddDelayChannel)   // block type contains delays (or vd) and the limit has been exceeded.
                                           )
                                        {
                                            // Room combine processor types also need
                                            // IsUnderRoomProcessorLimit and must keep the existing
                                            // count plus this block's RoomProcessorCount within
                                            // MAX_MAX_ROOMPROCESSORBLOCKS. With a limit of 8 and 6
                                            // existing, a block of 3 gives 9 and is skipped, while
                                            // a block of 2 gives exactly 8 and is pasted. These
                                            // three types are read as BaseRoomCombine.
                                            if ((blockType == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR || blockType == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_MM || blockType == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_CONF) && (!IsUnderRoomProcessorLimit || _totalConfigRoomProcessorCount + (clipboardBlock as BaseRoomCombine).RoomProcessorCount > UIConstants.MAX_MAX_ROOMPROCESSORBLOCKS))
                                            {
                                                // room processor limit exceeded, the block is not pasted
                                            }
                                            else
                                            {
                                                // pasted records whether at least one item was
                                                // created, which decides whether the visibility step
                                                // runs.
                                                if (Model.Block.CreateBlockFromCopy(_configManager, clipboardBlock, item.X_Original, item.Y_Original))
                                                {
                                                    pasted = true;
                                                }
                                            }
                                        }
                                    }
                                    else if (item.Data is Elsalix.Rooster.Model.Branch)
                                    {
                                        Elsalix.Rooster.Model.Branch clipboardBranch = item.Data as Elsalix.Rooster.Model.Branch;

                                        List<Point> branchPoints = new List<Point>();
                                        foreach (Vertex vertex in clipboardBranch.Vertices)
                                        {
                                            // Branch vertices get the same clip-height shift as
                                            // blocks, written back into the clipboard vertices as
                                            // in the single-branch case.
                                            branchPoints.Add(new Point(vertex.X, vertex.Y += pastingOffset));
                                        }

                                        // Branches are created right away, but their terminal
                                        // check waits until the loop ends.
                                        newBranches.Add(new Elsalix.Rooster.Model.Branch(_configManager, null, null, null, branchPoints));
                                        // A branch counts as pasted as soon as its constructor
                                        // returns; branches go through no limit checks.
                                        pasted = true;
                                    }
                                }

                                // Running the terminal checks after every item exists lets them
                                // see all blocks and branches from this paste, including ones that
                                // came later in the list.
                                foreach (Elsalix.Rooster.Model.Branch newBranch in newBranches)
                                {
                                    // Add any connections the branch terminals had to the matching branch
                                    Branch_VM targetBranch = GetMatchingBranch(newBranch);
                                    if (targetBranch != null)
                                    {
                                        targetBranch.CheckPastedBranchForTerminalConnections();
                                    }
                                }

                                // If every block was rejected and there were no branches, the view
                                // is not moved.
                                if (pasted)
                                {
                                    ensurePasteItemVisibility(clipData, pastingOffset);
                                }
                            }
                            catch (Exception ex)
                            {
                                GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.Paste()", ex);
                            }
                            finally
                            {
                                _addToSelectionOnItemAdd = false;
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the busy-cursor actions, such as reading the clipboard, are
                // reported here.
                GH.Oops("ViewModel", "ProcessingWorkspace_VM", "Paste", "", ex);
            }
            finally
            {
                // This runs on every exit path, matching the EnableCompiler(false) at the start.
                VMLocator.ConfigurationStatic.EnableCompiler(true);
            }
        }

        #endregion End Paste

        #region PasteToPoint

        /// <summary>
        /// Another version of the paste command that allows to paste to a specific point in the workspace rather than
        /// offseting the point by a 1x1 gridunit offest (implicitly) to the block
        /// </summary>
        /// <param name="point">Top-left corner of the clipboard block data to be pasted</param>
        public void PasteToPoint(Point point)
        {
            try
            {
                VMLocator.ConfigurationStatic.EnableCompiler(false);
                // Both coordinates are converted once with the floor conversion and reused by
                // every format branch below.
                double gridunitsX = point.X.PixelsToGridUnits_Floor();
                double gridunitsY = point.Y.PixelsToGridUnits_Floor();

                // Is there a Node In the clipboard
                if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Block()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Block());
                    // Blocks copied from inside another block (IsBlockInBlock) are not pasted here
                    // at all.
                    if (clipData != null && !clipData.IsBlockInBlock)
                    {
                        Elsalix.Rooster.Model.Block clipboardBlock = clipData.Data as Elsalix.Rooster.Model.Block;
                        if (clipboardBlock == null)
                        {
                            return;
                        }

                        // Paste new block to location
                        clipboardBlock.X = gridunitsX - 1;
                        // X is set one grid unit left of the point, while Y is used as it is. For
                        // example, a point that converts to (13, 7) places the block at X 12, Y 7.
                        clipboardBlock.Y = gridunitsY;
                        
                        // reset our topEdge param so our offset calculations are accurate
                        clipData.TopEdge_GridUnits = gridunitsY;

                        // TopEdge_GridUnits was just set to the pasted Y, so later offset
                        // calculations that read it start from the new position.
                        PresentationHelper.ShowBusyCursor(() =>
                        {
                            try
                            {
                                _addToSelectionOnItemAdd = true;
                                SelectionManager.DeselectAll();
                                // The return value is ignored, and PasteToPoint never calls
                                // ensurePasteItemVisibility.
                                Elsalix.Rooster.Model.Block.CreateBlockFromCopy(_configManager, clipboardBlock, clipData.X_Original, clipData.Y_Original);
                            }
                            catch (Exception ex)
                            {
                                GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.PasteToPoint()", ex);
                            }
                            finally
                            {
                                _addToSelectionOnItemAdd = false;
                            }
                        });
                    }
                }
                else if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Branch()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Branch());
                    if (clipData != null)
                    {
                        Elsalix.Rooster.Model.Branch clipboardBranch = clipData.Data as Elsalix.Rooster.Model.Branch;
                        if (clipboardBranch == null)
                        {
                            return;
                        }
                        PresentationHelper.ShowBusyCursor(() =>
                        {
                            try
                            {
                                _addToSelectionOnItemAdd = true;
                                SelectionManager.DeselectAll();

                                // first get the min coordinates for the branch

                                double minX = Double.MaxValue;
                                double minY = Double.MaxValue;
                                // The minimum X and Y over all vertices give the top-left corner
                                // of the branch's bounding box. With no vertices, both stay
                                // Double.MaxValue.
                                foreach (Vertex vertex in clipboardBranch.Vertices)
                                {
                                    minX = Math.Min(minX, vertex.X);
                                    minY = Math.Min(minY, vertex.Y);
                                }

                                // offset the branch geometry relative to the mouse coordinate
                                List<Point> branchPoints = new List<Point>();
                                double ClipMinY = Double.MaxValue; // top edge (minimum y) sent to the clip data is considered the real position of the block for our translations

                                foreach (Vertex vertex in clipboardBranch.Vertices)
                                {
                                    // Each vertex keeps its offset from that corner while the
                                    // corner moves to the point. For example, vertices (5,7),
                                    // (9,7), (9,12) with a point converting to (20,3) become
                                    // (20,3), (24,3), (24,8).
                                    vertex.X = gridunitsX + (vertex.X - minX);
                                    vertex.Y = gridunitsY + (vertex.Y - minY);
                                    branchPoints.Add(new Point(vertex.X, vertex.Y));
                                    // The smallest translated Y equals gridunitsY whenever there
                                    // is at least one vertex, so the top edge stored after the
                                    // loop is the paste Y. With no vertices it is Double.MaxValue.
                                    ClipMinY = Math.Min(ClipMinY, vertex.Y);
                                }

                                // set the top edge
                                clipData.TopEdge_GridUnits = ClipMinY;

                                // As in Paste, the new branch gets no source or target node, only
                                // the translated points.
                                Elsalix.Rooster.Model.Branch newBranch = new Elsalix.Rooster.Model.Branch(_configManager, null, null, null, branchPoints);

                                // Add any connections the branch terminals had to the matching branch
                                Branch_VM targetBranch = GetMatchingBranch(newBranch);
                                if (targetBranch != null)
                                {
                                    targetBranch.CheckPastedBranchForTerminalConnections();
                                }
                            }
                            catch (Exception ex)
                            {
                                GH.Oops("Model", "Branch", "new Branch", "Called from within the ProcessingWorkspace.PasteToPoint()", ex);
                            }
                            finally
                            {
                                _addToSelectionOnItemAdd = false;
                            }
                        });
                    }
                }
                else if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Multiple()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Multiple());
                    if (clipData != null)
                    {
                        PresentationHelper.ShowBusyCursor(() =>
                        {
                            try
                            {
                                _addToSelectionOnItemAdd = true;
                                SelectionManager.DeselectAll();

                                // Just below, TopEdge_GridUnits is restored from
                                // TopEdge_GridUnits_Original because the end of this section
                                // overwrites it. The restored value serves as the reference for
                                // every item's offset.
                                ArrayList multipleClipData = clipData.Data as ArrayList;

                                // TopEdge and Left edge should be reset
                                clipData.TopEdge_GridUnits = clipData.TopEdge_GridUnits_Original;

                                // -1 marks that no item has been seen yet for the running minimum
                                // of pasted Y values.
                                double ClipMinY = -1;
                                List<Elsalix.Rooster.Model.Branch> newBranches = new List<Elsalix.Rooster.Model.Branch>();
                                foreach (Object obj in multipleClipData)
                                {
                                    ProcessingClipItem item = obj as ProcessingClipItem;
                                    if (item == null)
                                    {
                                        break;
                                    }

                                    if (item.Data is Elsalix.Rooster.Model.Block)
                                    {
                                        Elsalix.Rooster.Model.Block clipboardBlock = item.Data as Elsalix.Rooster.Model.Block;

                                        BLOCK_TYPE blockType = Model_IDConverters.GetBlockTypeFromBlockTypeId(clipboardBlock.BlockTypeID);
                                        // Each block keeps its offset from the set's left and top
                                        // edges while those edges move to the point. For example,
                                        // an original (14, 9) with left edge 10, top edge 6 and a
                                        // point converting to (30, 20) gives (34, 23). Positions
                                        // come from X_Original and Y_Original, not from the
                                        // block's current X and Y.
                                        clipboardBlock.X = item.X_Original - clipData.LeftEdge_GridUnits + gridunitsX;
                                        clipboardBlock.Y = item.Y_Original - clipData.TopEdge_GridUnits + gridunitsY;
                                        // These are the same four eligibility checks as in Paste.
                                        if (Model.Block.CanPasteBlock(VMLocator.ConfigurationStatic.ConfigManager, clipboardBlock)
                                            && !(blockType == BLOCK_TYPE.DIST_PROG_BUS && VMLocator.ConfigurationStatic.ConfigManager.IsDistributedProgramBusPresent)
                                            && !((blockType == BLOCK_TYPE.PAGER1 || blockType == BLOCK_TYPE.PAGING_STATION) && VMLocator.ConfigurationStatic.ConfigManager.PagingManager.Stations.Count >= UIConstants.GetMaxPagingResources()) //  block type is paging and the limit has been exceeded
                                            && !((blockType == BLOCK_TYPE.VOICE_DETECT || blockType == BLOCK_TYPE.DELAY_SIMPLE || blockType == BLOCK_TYPE.DELAY_DISTANCE || blockType == BLOCK_TYPE.DELAY_VIDEO) && !_configManager.CanAddDelayChannel)   // block type contains delays (or vd) and the limit has been exceeded.
                                           )
                                        {
                                            // This is the same room processor limit as in Paste; a
                                            // block over it is skipped and nothing else changes.
                                            if ((blockType == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR || blockType == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_MM || blockType == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_CONF) && (!IsUnderRoomProcessorLimit || _totalConfigRoomProcessorCount + (clipboardBlock as BaseRoomCombine).RoomProcessorCount > UIConstants.MAX_MAX_ROOMPROCESSORBLOCKS))
                                            {
                                                // room processor limit exceeded, the block is not pasted
                                            }
                                            else
                                            {
                                                Elsalix.Rooster.Model.Block.CreateBlockFromCopy(_configManager, clipboardBlock, item.X_Original, item.Y_Original);
                                            }
                                        }
                                        // The minimum is updated after the checks regardless of
                                        // their result, so blocks that were not pasted still count
                                        // toward the top edge.
                                        if (ClipMinY == -1)
                                        {
                                            ClipMinY = clipboardBlock.Y;
                                        }
                                        else if(clipboardBlock.Y < ClipMinY)
                                        {
                                            ClipMinY = clipboardBlock.Y;
                                        }
                                    }
                                    else if (item.Data is Elsalix.Rooster.Model.Branch)
                                    {
                                        Elsalix.Rooster.Model.Branch clipboardBranch = item.Data as Elsalix.Rooster.Model.Branch;
                                        List<Point> branchPoints = new List<Point>();

                                        // branchVertices_Original is read at the same index as
                                        // Vertices, so it must hold at least as many entries as
                                        // the branch has vertices.
                                        for (int vertexIndex = 0; vertexIndex < clipboardBranch.Vertices.Count; vertexIndex++)
                                        {
                                            // Vertices are translated exactly like blocks, from
                                            // their original positions relative to the set's left
                                            // and top edges.
                                            clipboardBranch.Vertices[vertexIndex].X = item.branchVertices_Original[vertexIndex].X - clipData.LeftEdge_GridUnits + gridunitsX;
                                            clipboardBranch.Vertices[vertexIndex].Y = item.branchVertices_Original[vertexIndex].Y - clipData.TopEdge_GridUnits + gridunitsY;
                                            branchPoints.Add(new Point(clipboardBranch.Vertices[vertexIndex].X, clipboardBranch.Vertices[vertexIndex].Y));
                                        }

                                        newBranches.Add(new Elsalix.Rooster.Model.Branch(_configManager, null, null, null, branchPoints));

                                        // The top of this branch after translation is folded into
                                        // ClipMinY, just like a block's Y.
                                        double minY = Double.MaxValue;
                                        foreach (Vertex vertex in clipboardBranch.Vertices)
                                        {
                                            minY = Math.Min(minY, vertex.Y);
                                        }

                                        if (ClipMinY == -1)
                                        {
                                            ClipMinY = minY;
                                        }
                                        else if (minY < ClipMinY)
                                        {
                                            ClipMinY = minY;
                                        }
                                    }
                                }

                                // Stores the top edge of the pasted set. It stays -1 if the list
                                // held no processable item.
                                clipData.TopEdge_GridUnits = ClipMinY;

                                // Terminal checks are again deferred until every item from the set
                                // exists.
                                foreach (Elsalix.Rooster.Model.Branch newBranch in newBranches)
                                {
                                    // Add any connections the branch terminals had to the matching branch
                                    Branch_VM targetBranch = GetMatchingBranch(newBranch);
                                    if (targetBranch != null)
                                    {
                                        targetBranch.CheckPastedBranchForTerminalConnections();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.PasteToPoint()", ex);
                            }
                            finally
                            {
                                _addToSelectionOnItemAdd = false;
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                GH.Oops("ViewModel", "ProcessingWorkspace_VM", "PasteToPoint", "", ex);
            }
            finally
            {
                VMLocator.ConfigurationStatic.EnableCompiler(true);
            }
        }
        #endregion End Paste


        #region Branching and Wiring

        /// <summary>
        /// Begins a wire drag from a node. It records the start node, direction and point, turns
        /// every source node that accepts connections into a wiring source, and enters wire mode
        /// only if at least one was found.
        /// </summary>
        public void StartBranch_FromNode(Node_VM branchStartNodeVM)
        {
            WiringStartNode = branchStartNodeVM;
            WiringStartDirection = branchStartNodeVM.Direction;
            WiringStartPoint = new Point(branchStartNodeVM.NodeX_PU, branchStartNodeVM.NodeY_PU);
            // The count is reset so that EndBranch and CancelBranch count branch sets from this
            // start.
            _numberOfBranchSetsCreated = 0;

            // The source set is rebuilt for the start direction, and the loop below reads it from
            // NodeSelectionManager.
            NodeSelectionManager.ResetSourceNodesCollection(WiringStartDirection);

            NewBranchSources.Clear();
            NewBranchTargets.Clear();

            foreach (Node_VM nodeVM in NodeSelectionManager.SourceNodes)
            {
                // Nodes that refuse branch connections get neither a source entry nor a target
                // entry.
                if (nodeVM.IsAcceptingBranchConnections())
                {
                    // Each source point is offset by half a grid unit on both axes from the node's
                    // pixel position.
                    NewBranchSources.Add(new WiringItem_VM()
                    {
                        NodeVM = nodeVM,
                        Point = new Point(nodeVM.NodeX_PU + _gridUnits_Half, nodeVM.NodeY_PU + _gridUnits_Half),
                        SearchCriteria = GetSearchCriteria_NewBranch(nodeVM)
                    });
                    // A placeholder target is added with every source so the two lists stay the
                    // same length and EndBranch can pair them by index.
                    NewBranchTargets.Add(new WiringItem_VM()); // will be created and filled in later
                }
            }
            // If no source accepts connections, wire mode is not entered, and EndBranch and
            // CancelBranch then do nothing.
            if (NewBranchSources.Count > 0)
            {
                IsInWireMode = true;
            }

            MessagingPayload payload = null;
            // The property windows are hidden for the drag. EndBranch and CancelBranch send the
            // matching show message when they leave wire mode.
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Hide All Properties during drag");
        }

        /// <summary>
        /// Begins a wire drag from a branch vertex with a single source/target pair. A null vertex
        /// is ignored.
        /// </summary>
        public void StartBranch_FromVertex(Vertex_VM branchStartVertexVM)
        {
            if (branchStartVertexVM == null)
            {
                return;
            }

            WiringStartNode = null;
            WiringStartPoint = new Point(branchStartVertexVM.WorkspaceX_PU, branchStartVertexVM.WorkspaceY_PU);
            // A START vertex begins an INPUT-direction drag, and any other position begins an
            // OUTPUT-direction drag.
            WiringStartDirection = (branchStartVertexVM.Position == VERTEX_POSITION.START ? CHANNEL_DIRECTION.INPUT : CHANNEL_DIRECTION.OUTPUT);
            _numberOfBranchSetsCreated = 0;

            NodeSelectionManager.ResetSourceNodesCollection(WiringStartDirection);

            NewBranchSources.Clear();
            NewBranchTargets.Clear();

            // There is no IsAcceptingBranchConnections filter here; the vertex always becomes the
            // one source.
            NewBranchSources.Add(new WiringItem_VM()
            {
                VertexVM = branchStartVertexVM,
                Point = new Point(branchStartVertexVM.WorkspaceX_PU + _gridUnits_Half, branchStartVertexVM.WorkspaceY_PU + _gridUnits_Half),
                SearchCriteria = GetSearchCriteria_NewBranch(branchStartVertexVM)
            });
            NewBranchTargets.Add(new WiringItem_VM()); // will be created and filled in later

            // Unlike StartBranch_FromNode, this always enters wire mode.
            IsInWireMode = true;
            MessagingPayload payload = null;
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Hide All Properties during drag");
        }

        /// <summary>
        /// Turns the drawn wires into model branches and then selects exactly those branches. It
        /// may keep wire mode on so another set can be drawn.
        /// </summary>
        public void EndBranch(bool wireAllInputsToSingleOutput)
        {
            // Outside wire mode this method does nothing.
            if (IsInWireMode)
            {
                _addToSelectionOnItemAdd = true;
                SelectionManager.DeselectAll();
                try
                {
                    VMLocator.ConfigurationStatic.EnableCompiler(false);
                    _addToSelectionOnItemAdd = true;
                    SelectionManager.DeselectAll();

                    List<Elsalix.Rooster.Model.Branch> newBranches = new List<Elsalix.Rooster.Model.Branch>();
                    for (int index = 0; index < NewBranchSources.Count; index++)
                    {
                        WiringItem_VM sourceWiringItemVM = NewBranchSources[index];
                        // Sources with fewer than two branch points produce no branch, and their
                        // target entry goes unused.
                        if (sourceWiringItemVM != null && sourceWiringItemVM.BranchPoints.Count >= 2)
                        {
                            // With wireAllInputsToSingleOutput, every source pairs with the first
                            // target; otherwise source i pairs with target i. This relies on the
                            // equal-length lists the StartBranch methods build.
                            WiringItem_VM targetWiringItemVM = (wireAllInputsToSingleOutput ? NewBranchTargets[0] : NewBranchTargets[index]);
                            if (sourceWiringItemVM.NodeVM != null)
                            {
                                // recheckTargetTerminal is true for every branch after the first.
                                // For example, with three sources wired to one output, the second
                                // and third branches recheck the target terminal.
                                newBranches.Add(CreateNewBranch_FromNode(sourceWiringItemVM, targetWiringItemVM, (index > 0)));
                            }
                            else if (sourceWiringItemVM.VertexVM != null)
                            {
                                newBranches.Add(CreateNewBranch_FromVertex(sourceWiringItemVM, targetWiringItemVM, (index > 0)));
                            }
                        }
                    }

                    // The selection is cleared again and then set to just the branches created
                    // here, found through their view models. A branch without a view model is left
                    // unselected.
                    SelectionManager.DeselectAll();
                    foreach (Elsalix.Rooster.Model.Branch newBranch in newBranches)
                    {
                        Branch_VM newBranchVM = GetMatchingBranch(newBranch);
                        if (newBranchVM != null)
                        {
                            SelectionManager.AddToSelection(newBranchVM, true);
                        }
                    }

                    // record number of sets created so far.
                    _numberOfBranchSetsCreated += 1;
                }
                catch (Exception ex)
                {
                    GH.Oops("Model", "Branch", "new", "", ex);
                }
                finally
                {
                    // The flag and the compiler are restored even if branch creation throws.
                    _addToSelectionOnItemAdd = false;
                    VMLocator.ConfigurationStatic.EnableCompiler(true);
                }

                // Wire mode ends when neither Ctrl nor Shift is held, or when the drag began at an
                // input node. Otherwise, for example with Shift held on an output start, the
                // sources stay so another set can be drawn from them.
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == ModifierKeys.None || (NewBranchSources.Count > 0 && NewBranchSources[0].NodeVM != null && NewBranchSources[0].NodeVM.Direction == CHANNEL_DIRECTION.INPUT))
                {
                    IsInWireMode = false;
                    NewBranchSources.Clear();
                    NewBranchTargets.Clear();
                    // NodeTargetManager is cleared only when wire mode ends.
                    NodeTargetManager.RemoveAll();

                    MessagingPayload payload = null;
                    VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Show All Properties after drag");
                }

            }
        }

        /// <summary>
        /// Finishes the drag without the chosen targets. Each source with at least two points still
        /// becomes a branch, but it is paired with a new empty WiringItem_VM, so it gets no target
        /// node.
        /// </summary>
        public void CancelBranch(bool shiftRelease)
        {
            if (IsInWireMode)
            {
                _addToSelectionOnItemAdd = true;
                SelectionManager.DeselectAll();
                try
                {
                    VMLocator.ConfigurationStatic.EnableCompiler(false);
                    _addToSelectionOnItemAdd = true;
                    SelectionManager.DeselectAll();

                    for (int index = 0; index < NewBranchSources.Count; index++)
                    {
                        WiringItem_VM sourceWiringItemVM = NewBranchSources[index];
                        if (sourceWiringItemVM != null && sourceWiringItemVM.BranchPoints.Count >= 2)
                        {
                            WiringItem_VM targetWiringItemVM = new WiringItem_VM();
                            if (sourceWiringItemVM.NodeVM != null)
                            {
                                // recheckTargetTerminal keeps its default of false here. With no
                                // target node, the end of a node-sourced branch goes through
                                // CheckWireTargetForSegmentOrVertexConnection.
                                CreateNewBranch_FromNode(sourceWiringItemVM, targetWiringItemVM);
                            }
                            else if (sourceWiringItemVM.VertexVM != null)
                            {
                                CreateNewBranch_FromVertex(sourceWiringItemVM, targetWiringItemVM);
                            }
                        }
                    }

                    // record number of sets created so far.
                    _numberOfBranchSetsCreated += 1;

                }
                catch (Exception ex)
                {
                    GH.Oops("Model", "Branch", "new", "", ex);
                }
                finally
                {
                    _addToSelectionOnItemAdd = false;
                    VMLocator.ConfigurationStatic.EnableCompiler(true);
                }

                // Wire mode ends unless this is a shift release and no set has been counted since
                // the last start. The increment above normally makes that count positive.
                if (!shiftRelease || (shiftRelease && _numberOfBranchSetsCreated > 0))
                {
                    IsInWireMode = false;
                    NewBranchSources.Clear();
                    NewBranchTargets.Clear();
                    NodeTargetManager.RemoveAll();

                    MessagingPayload payload = null;
                    VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Show All Properties after drag");
                }
            }

        }
                
        /// <summary>
        /// Builds one model branch from a node source through the source's BranchPoints. It returns
        /// null when the source item has no node.
        /// </summary>
        public Elsalix.Rooster.Model.Branch CreateNewBranch_FromNode(WiringItem_VM sourceWiringItemVM, WiringItem_VM targetWiringItemVM, bool recheckTargetTerminal = false)
        {
            // Only bother doing work if the source wiring item has a node.
            Elsalix.Rooster.Model.Branch newBranch = null;
            if (sourceWiringItemVM.NodeVM != null)
            {
                Elsalix.Rooster.Model.Node sourceNode = (sourceWiringItemVM.NodeVM != null ? sourceWiringItemVM.NodeVM.Node : null);
                // The target node is null when the target item has no node, as with the
                // placeholder items from the StartBranch methods or the empty ones from
                // CancelBranch.
                Elsalix.Rooster.Model.Node targetNode = (targetWiringItemVM.NodeVM != null ? targetWiringItemVM.NodeVM.Node : null);

                // newBranch is assigned inside the action and read at the return, so the result is
                // non-null only if ShowBusyCursor has run the action by the time it returns.
                PresentationHelper.ShowBusyCursor(() =>
                {
                    newBranch = new Elsalix.Rooster.Model.Branch(_configManager, null, sourceNode, targetNode, sourceWiringItemVM.BranchPoints);
                    // Without a target node, the branch end is checked for a segment or vertex
                    // connection using the search criteria collected when the drag began.
                    if (targetNode == null)
                    {
                        CheckWireTargetForSegmentOrVertexConnection(sourceWiringItemVM.SearchCriteria, targetWiringItemVM, newBranch, recheckTargetTerminal);
                    }
                });
            }
            return newBranch;
        }

        #endregion End Commands

        #endregion
    }
}
