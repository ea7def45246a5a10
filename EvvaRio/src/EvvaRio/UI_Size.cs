/*
 * Rescales a transform along one axis to make up for the screen-width factor passed to
 * OnResolutionAdjustment. WIDTH divides the x scale by the factor, HEIGHT multiplies the y scale
 * by it, and AUTO picks HEIGHT below 1 and WIDTH otherwise. With IsUpdateAdjustment off, the base
 * scale is the transform's scale at Awake and the component disables itself. With it on, the
 * inspector Scale is the base and LateUpdate reapplies it whenever it changes.
 */
namespace EvvaRio
{
    using UnityEngine;

    public class UI_Size : MonoBehaviour, UI_IResolution
    {
        public enum AdjustType
        {
            AUTO,
            WIDTH,
            HEIGHT
        }
        public AdjustType AdjustmentType;

        public Vector3 Scale = Vector3.one;

        public bool IsUpdateAdjustment = false;

        private Transform mTransform;
        private Vector3 mCurrentScale;
        private float mCurrentScaleWidth;

        private AdjustType mType;
        private float mRate;

        public void OnResolutionAdjustment(float iScaleWidth)
        {
            // Repeated factors are skipped, and since mCurrentScaleWidth starts at 1.0, a first
            // call with 1.0 changes nothing.
            if (iScaleWidth == mCurrentScaleWidth)
            {
                return;
            }

            // For example, AUTO with 0.8 picks HEIGHT and AUTO with 1.25 picks WIDTH.
            mType = AdjustmentType == AdjustType.AUTO ?
                iScaleWidth < 1.0f ? AdjustType.HEIGHT : AdjustType.WIDTH :
                AdjustmentType;

            switch (mType)
            {
                case AdjustType.WIDTH:
                    // For example, a factor of 1.25 gives rate 0.8, so base x 1.0 becomes 0.8.
                    mRate = 1.0f / iScaleWidth;
                    break;
                case AdjustType.HEIGHT:
                    // For example, a factor of 0.8 gives y 1.0 × 0.8 = 0.8.
                    mRate = iScaleWidth;
                    break;
            }

            Adjustment();
            mCurrentScaleWidth = iScaleWidth;
        }

        private void Adjustment()
        {
            if (mTransform == null)
            {
                return;
            }

            Vector3 scale = Scale;
            switch (mType)
            {
                case AdjustType.WIDTH:
                    scale.x *= mRate;
                    break;
                case AdjustType.HEIGHT:
                    scale.y *= mRate;
                    break;
            }

            mTransform.localScale = scale;
            // Recording the base scale keeps UpdateScale from reapplying until Scale changes
            // again.
            mCurrentScale = Scale;
        }

        private void UpdateScale()
        {
            if (Scale != mCurrentScale)
            {
                Adjustment();
            }
        }

        private void Awake()
        {
            mTransform = transform;

            mCurrentScale = Scale;
            mCurrentScaleWidth = 1.0f;

            // AUTO matches neither case in Adjustment, so the base scale stays unchanged until a
            // factor arrives.
            mType = AdjustmentType;
            mRate = 1.0f;

            if (!IsUpdateAdjustment)
            {
                Scale = mTransform.localScale;
            }
        }

        private void Start()
        {
            // Disabling stops LateUpdate only; OnResolutionAdjustment is a plain method call and
            // still applies.
            enabled = IsUpdateAdjustment;
        }

        private void LateUpdate()
        {
            UpdateScale();
        }
    }
}
