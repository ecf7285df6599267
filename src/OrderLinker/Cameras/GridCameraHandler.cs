/*
 * Places four corner transforms that frame the grid for the camera, using panel values from
 * GridSettings and element sizes from SynthesizeGridUtil. The corners start at the framed panel,
 * with the top corners raised by the panel's maximum vertical size. The bottom corners' x is then
 * widened either to fit the grid's columns or to a minimum half camera width. The bottom pair
 * stays mirrored around x zero, and LeftBottom and RightTop are exposed for other code to read.
 */
using LanroTra.OrderLinker.Grids.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Synthesize;
using UnityEngine;

namespace LanroTra.OrderLinker.Cameras
{
    public class GridCameraHandler : MonoBehaviour
    {
        [SerializeField]
        private Transform leftBottom;
        [SerializeField]
        private Transform rightBottom;
        [SerializeField]
        private Transform leftTop;
        [SerializeField]
        private Transform rightTop;

        public Transform LeftBottom => leftBottom;
        public Transform RightTop => rightTop;

        public void SetCornerPositionsByGridSize(Vector2Int gridSize)
        {
            var framedPanelSize = GridSettings.FramedPanelSize;
            var framedPanelStartPosition = GridSettings.FramedPanelLeftPointPos();
            var framedPanelMaxSize = GridSettings.FramedPanelVerticalMaximumSize;

            // Small means at most 4 columns and 5 rows: 4x5 is small, 5x5 is not.
            var isSmallSize = gridSize.y <= 5 && gridSize.x <= 4;

            leftBottom.localPosition = framedPanelStartPosition;
            // Y axis must be as is, to use it for camera offset calculations
            // But x we cannot edit it since it is resulting edited camera offsets
            leftBottom.localPosition = new Vector3(framedPanelSize, leftBottom.localPosition.y, leftBottom.localPosition.z);

            rightBottom.localPosition = framedPanelStartPosition;
            // rightBottom takes the negated x of leftBottom, keeping the pair mirrored.
            rightBottom.localPosition = new Vector3(-framedPanelSize, rightBottom.localPosition.y, rightBottom.localPosition.z);

            // The top corners are set once here and are not changed by the width adjustment below.
            leftTop.localPosition = new Vector3(framedPanelStartPosition.x + framedPanelSize, framedPanelStartPosition.y + framedPanelMaxSize, framedPanelStartPosition.z);

            rightTop.localPosition = new Vector3(-framedPanelStartPosition.x - framedPanelSize, framedPanelStartPosition.y + framedPanelMaxSize, framedPanelStartPosition.z);

            // Screen width in pixels divided by element height; any result below 7.5 becomes
            // 11.25, so a result of 6 gives a half width of 5.625.
            var actualCameraWidth = Screen.width / (SynthesizeGridUtil.ElementHeightNew);
            if (actualCameraWidth < 7.5f)
            {
                actualCameraWidth = 7.5f*1.5f;
            }
            var cameraMinBoundary = (actualCameraWidth / 2f);

            if (!isSmallSize)
            {
                // Larger grids replace the panel size with the column count times the element
                // height plus twice the horizontal start offset.
                framedPanelSize = ((gridSize.x * SynthesizeGridUtil.ElementHeightNew) + SynthesizeGridUtil.PanelStartOffsetNew.x + SynthesizeGridUtil.PanelStartOffsetNew.x);
            }

            // A panel wider than the half camera width puts the bottom corners at plus or minus
            // the panel size plus half an element minus 0.9; otherwise they sit at plus or minus
            // the half camera width.
            if (framedPanelSize > cameraMinBoundary)
            {
                var gridOffset = 0.5f * SynthesizeGridUtil.ElementHeightNew;
                var suitableSquareAndFrameGap = 0.9f;

                leftBottom.localPosition = new Vector3(framedPanelSize + gridOffset - suitableSquareAndFrameGap, leftBottom.localPosition.y, leftBottom.localPosition.z);
                rightBottom.localPosition = new Vector3(-(framedPanelSize + gridOffset - suitableSquareAndFrameGap), rightBottom.localPosition.y, rightBottom.localPosition.z);
            }
            else
            {
                leftBottom.localPosition = framedPanelStartPosition;
                // Y axis must be as is, to use it for camera offset calculations
                // But x we cannot edit it since it is resulting edited camera offsets
                leftBottom.localPosition = new Vector3(cameraMinBoundary, framedPanelStartPosition.y, framedPanelStartPosition.z);

                rightBottom.localPosition = framedPanelStartPosition;
                rightBottom.localPosition = new Vector3(-cameraMinBoundary, framedPanelStartPosition.y, framedPanelStartPosition.z);

            }
        }
    }
}
