// Stand-in for the native solver stFacade3d.dll, which can't be had on these machines: a small
// linear-elastic 3D frame solver by the stiffness method, written from what Wrapper.cs passes,
// with only the exports that Wrapper.cs calls. Every result is computed from the model.
// Codes written to the last int* are indexes into SolverErrors (0 = no error); on an error the
// model is left unchanged.
#include <array>
#include <climits>
#include <cmath>
#include <cstdio>
#include <map>
#include <set>
#include <vector>

typedef std::array<double, 3> V;
static V operator+(V a, V b) { return {a[0] + b[0], a[1] + b[1], a[2] + b[2]}; }
static V operator-(V a, V b) { return {a[0] - b[0], a[1] - b[1], a[2] - b[2]}; }
static V operator*(double s, V a) { return {s * a[0], s * a[1], s * a[2]}; }
static double dot(V a, V b) { return a[0] * b[0] + a[1] * b[1] + a[2] * b[2]; }
static V cross(V a, V b) { return {a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0]}; }
static double norm(V a) { return std::sqrt(dot(a, a)); }
static V unit(V a) { return (1 / norm(a)) * a; }

static const double DEG = M_PI / 180;
static const int NONE = INT_MIN;

/// Turns v by R = Rz(az)·Ry(ay)·Rx(ax), angles in degrees.
static V turn(V v, double ax, double ay, double az)
{
    double c = std::cos(ax * DEG), s = std::sin(ax * DEG), t = v[1];
    v[1] = c * t - s * v[2];
    v[2] = s * t + c * v[2];
    c = std::cos(ay * DEG), s = std::sin(ay * DEG), t = v[2];
    v[2] = c * t - s * v[0];
    v[0] = s * t + c * v[0];
    c = std::cos(az * DEG), s = std::sin(az * DEG), t = v[0];
    v[0] = c * t - s * v[1];
    v[1] = s * t + c * v[1];
    return v;
}

enum Kind { BAR, MULLION, TRANSOM };

struct Bar
{
    int kind, n1, n2;
    double gamma;
    int sec = NONE, mat = NONE, rel = NONE;
    int limitKind = 0;             // 0 none, else 1 + BAR (a limit by id), MULLION or TRANSOM:
    std::array<double, 3> limit{}; // abs, rel, useRel / abs, rel / absDead, relDead, relWind
};

struct Material { double E, nu, fy, rho; };
struct Section { double A, Ix, Iy, Iz, Wy, Wz, extra; };

/// A support term on a node: a spring of stiffness k, or a rigid one, along d on the node's
/// translations or rotations; d follows the gravity axis for a dead load support.
struct Spring
{
    bool rot;
    V d;
    double k;
    bool rigid;
    bool gravity = false;
};

struct Support
{
    V angles;
    bool rigid[6];
    double k[6];
};

enum LoadKind { DEAD, NODE, LINE, POINT, SURFACE, WIND, SNOW, CLADDING_DEAD };

struct Load
{
    int kind, lcase;
    std::vector<double> v; // its values, vectors already turned into the load's axes
    bool relative, local;
    std::vector<int> on;   // the nodes, bars or claddings it is set on
};

struct Cladding
{
    std::vector<V> pts;
    int block = NONE;
};

struct Block
{
    double distance;
    bool relative;
};

struct Case
{
    int type;
    double factor;
};

/// One result point: global displacements ux uy uz, then local forces N Vy Vz Mx My Mz.
typedef std::array<double, 9> Point;

struct Model
{
    FILE *rec = nullptr;
    V gravity{0, 0, -1};
    int coord = 0, division = 10;
    std::map<int, V> nodes;
    std::map<int, Bar> bars;
    std::map<int, Material> materials;
    std::map<int, Section> sections;
    std::map<int, Support> supports;
    std::map<int, std::vector<Spring>> springs;
    std::set<int> joints;
    std::map<int, std::array<bool, 12>> releases;
    std::map<int, Case> cases;
    std::vector<int> caseOrder;
    std::map<int, Load> loads;
    std::map<int, Cladding> claddings;
    std::map<int, Block> blocks;
    std::map<int, std::array<double, 3>> limits;
    // The results of the last successful calculate.
    bool solved = false;
    int n = 0;
    std::vector<int> combTypes;
    std::map<int, std::vector<std::vector<Point>>> barResults; // [combination][point]
    std::map<int, std::vector<std::array<double, 6>>> reactions;
};

/// The recorder: one line per call on a model made with a recorder, the export's name and then
/// its input arguments.
template <class... T> static void rec(Model *m, const char *name, T... args)
{
    if (!m->rec)
        return;
    fputs(name, m->rec);
    (fprintf(m->rec, " %.10g", (double)args), ...);
    fputc('\n', m->rec);
    fflush(m->rec);
}
#define REC(...) rec(m, __func__ __VA_OPT__(,) __VA_ARGS__)

/// The bar's local axes: x from start to end, y = r × x for the reference axis r (the next one
/// when x is parallel to r), z = x × y, then y and z turned about x by gamma.
static void axes(const Model *m, const Bar &b, V e[3])
{
    e[0] = unit(m->nodes.at(b.n2) - m->nodes.at(b.n1));
    V r{0, 0, 0};
    r[2 - m->coord] = 1;
    if (norm(cross(r, e[0])) < 1e-9)
        r = V{0, 0, 0}, r[(4 - m->coord) % 3] = 1;
    V y = unit(cross(r, e[0])), z = cross(e[0], y);
    double c = std::cos(b.gamma * DEG), s = std::sin(b.gamma * DEG);
    e[1] = c * y + s * z;
    e[2] = c * z - s * y;
}

static int addBar(Model *m, int kind, int id, int n1, int n2, double gamma)
{
    if (m->bars.count(id))
        return 3;
    if (!m->nodes.count(n1))
        return 5;
    if (!m->nodes.count(n2))
        return 6;
    m->bars[id] = Bar{kind, n1, n2, gamma};
    return 0;
}

/// The bar of that id, or null when there is none of that kind (any kind for BAR).
static Bar *findBar(Model *m, int id, int kind)
{
    auto it = m->bars.find(id);
    return it == m->bars.end() || (kind != BAR && it->second.kind != kind) ? nullptr : &it->second;
}

static int setSection(Model *m, int kind, int id, int sec)
{
    Bar *b = findBar(m, id, kind);
    if (!b)
        return 4;
    if (!m->sections.count(sec))
        return 15;
    b->sec = sec;
    return 0;
}

static int setMaterial(Model *m, int kind, int id, int mat)
{
    Bar *b = findBar(m, id, kind);
    if (!b)
        return 4;
    if (!m->materials.count(mat))
        return 10;
    b->mat = mat;
    return 0;
}

/// The cladding's axes: x along its first edge, z its normal (by the order of its vertices),
/// y = z × x; returns its area.
static double claddingAxes(const Cladding &c, V e[3])
{
    V n{0, 0, 0};
    for (size_t i = 0; i < c.pts.size(); i++)
        n = n + cross(c.pts[i], c.pts[(i + 1) % c.pts.size()]);
    e[0] = unit(c.pts[1] - c.pts[0]);
    e[2] = unit(n);
    e[1] = cross(e[2], e[0]);
    return norm(n) / 2;
}

/// 49 for fewer than three vertices or no area, 33 for a vertex off the plane, 34 for two edges
/// that cross.
static int validate(const Cladding &c)
{
    size_t k = c.pts.size();
    V e[3], mid{0, 0, 0};
    double size = 0;
    for (V p : c.pts)
        mid = mid + (1.0 / k) * p;
    for (V p : c.pts)
        size = std::max(size, norm(p - mid));
    if (k < 3 || !(claddingAxes(c, e) > 1e-12 * size * size))
        return 49;
    for (V p : c.pts)
        if (std::fabs(dot(p - mid, e[2])) > 1e-6 * size)
            return 33;
    auto side = [&](V a, V b, V p) { return dot(cross(b - a, p - a), e[2]); };
    for (size_t i = 0; i < k; i++)
        for (size_t j = i + 2; j < k; j++)
        {
            if (i == 0 && j == k - 1)
                continue;
            V a = c.pts[i], b = c.pts[(i + 1) % k], p = c.pts[j], q = c.pts[(j + 1) % k];
            if (side(a, b, p) * side(a, b, q) < 0 && side(p, q, a) * side(p, q, b) < 0)
                return 34;
        }
    return 0;
}

typedef std::array<std::array<double, 12>, 12> M12;

/// The local stiffness of a 3D Euler–Bernoulli element of length L, in the order u v w θx θy θz
/// at end 1 then at end 2, with the released components condensed out.
static M12 stiffness(const Material &mt, const Section &s, double L, const bool rel[12])
{
    M12 k{};
    auto put = [&](int i, int j, double v) { k[i][j] = k[j][i] = v; };
    double a = mt.E * s.A / L, t = mt.E / (2 * (1 + mt.nu)) * s.Ix / L;
    double z = mt.E * s.Iz / (L * L * L), y = mt.E * s.Iy / (L * L * L);
    put(0, 0, a), put(6, 6, a), put(0, 6, -a);
    put(3, 3, t), put(9, 9, t), put(3, 9, -t);
    put(1, 1, 12 * z), put(7, 7, 12 * z), put(1, 7, -12 * z);
    put(1, 5, 6 * z * L), put(1, 11, 6 * z * L), put(5, 7, -6 * z * L), put(7, 11, -6 * z * L);
    put(5, 5, 4 * z * L * L), put(11, 11, 4 * z * L * L), put(5, 11, 2 * z * L * L);
    put(2, 2, 12 * y), put(8, 8, 12 * y), put(2, 8, -12 * y);
    put(2, 4, -6 * y * L), put(2, 10, -6 * y * L), put(4, 8, 6 * y * L), put(8, 10, 6 * y * L);
    put(4, 4, 4 * y * L * L), put(10, 10, 4 * y * L * L), put(4, 10, 2 * y * L * L);
    for (int r = 0; r < 12; r++)
        if (rel[r] && k[r][r] > 0)
        {
            std::array<double, 12> kr = k[r];
            for (int i = 0; i < 12; i++)
                for (int j = 0; j < 12; j++)
                    k[i][j] -= kr[i] * kr[j] / kr[r];
        }
    return k;
}

/// Turns the twelve components of an element from global to local axes (back = false) or back.
static std::array<double, 12> toAxes(const V e[3], const std::array<double, 12> &u, bool back)
{
    std::array<double, 12> r{};
    for (int i = 0; i < 12; i++)
        for (int q = 0; q < 3; q++)
            r[i] += back ? e[q][i % 3] * u[i - i % 3 + q] : e[i % 3][q] * u[i - i % 3 + q];
    return r;
}

/// Validates the model, then cuts each bar into n elements, solves one combination per load
/// case and keeps the results.
static int analyse(Model *m)
{
    if (m->bars.empty())
        return 54;
    for (auto &[id, b] : m->bars)
        if (norm(m->nodes[b.n2] - m->nodes[b.n1]) == 0)
            return 43;
    for (auto &[id, b] : m->bars)
        if (b.sec == NONE || b.mat == NONE)
            return 39;
    if (m->cases.empty())
        return 40;
    for (auto &[lid, ld] : m->loads)
        for (int on : ld.on)
            if (int code = ld.kind >= SURFACE ? validate(m->claddings[on]) : 0)
                return code;

    // Points: the bars' nodes and cut points, numbered along the bars.
    int n = m->division, count = 0;
    std::map<int, int> index;
    std::map<int, std::vector<int>> pts;
    for (auto &[id, b] : m->bars)
    {
        std::vector<int> &p = pts[id];
        p.resize(n + 1);
        p[0] = index.count(b.n1) ? index[b.n1] : (index[b.n1] = count++);
        for (int i = 1; i < n; i++)
            p[i] = count++;
        p[n] = index.count(b.n2) ? index[b.n2] : (index[b.n2] = count++);
    }
    auto element = [&](int id, int e, V ax[3], double &L) {
        const Bar &b = m->bars[id];
        axes(m, b, ax);
        L = norm(m->nodes[b.n2] - m->nodes[b.n1]);
        bool rel[12] = {};
        if (b.rel != NONE)
            for (int i = 0; i < 12; i++)
                rel[i] = m->releases[b.rel][i] && (i < 6 ? e == 0 : e == n - 1);
        rel[0] |= e == 0 && m->joints.count(b.n1);
        return stiffness(m->materials[b.mat], m->sections[b.sec], L / n, rel);
    };

    // The stiffness matrix in skyline form: column j holds rows top[j] to j.
    int N = 6 * count;
    std::vector<int> top(N);
    for (int i = 0; i < N; i++)
        top[i] = i;
    for (auto &[id, p] : pts)
        for (int e = 0; e < n; e++)
            for (int d = 0; d < 12; d++)
                top[6 * p[e + d / 6] + d % 6] = std::min(top[6 * p[e + d / 6] + d % 6], 6 * std::min(p[e], p[e + 1]));
    std::vector<std::vector<double>> K(N);
    for (int j = 0; j < N; j++)
        K[j].assign(j - top[j] + 1, 0.0);
    auto at = [&](int i, int j) -> double & { return i <= j ? K[j][i - top[j]] : K[i][j - top[i]]; };
    for (auto &[id, p] : pts)
        for (int e = 0; e < n; e++)
        {
            V ax[3];
            double L;
            M12 k = element(id, e, ax, L), g;
            for (int j = 0; j < 12; j++)
            {
                std::array<double, 12> col;
                for (int i = 0; i < 12; i++)
                    col[i] = k[i][j];
                col = toAxes(ax, col, true);
                for (int i = 0; i < 12; i++)
                    g[i][j] = col[i];
            }
            for (int i = 0; i < 12; i++)
                g[i] = toAxes(ax, g[i], true);
            for (int i = 0; i < 12; i++)
                for (int j = 0; j < 12; j++)
                    if (6 * p[e + i / 6] + i % 6 <= 6 * p[e + j / 6] + j % 6)
                        at(6 * p[e + i / 6] + i % 6, 6 * p[e + j / 6] + j % 6) += g[i][j];
        }

    // Supports: springs, rigid ones as a stiff penalty, 1e8 times the largest diagonal term of
    // their kind (translation or rotation). The first factorisation has rigid ones only as stiff
    // as that term, so that no round-off of the penalty along an inclined support blurs its
    // pivots: a pivot lost there against its diagonal term means the model can move freely.
    double big[2] = {};
    for (int j = 0; j < N; j++)
        big[j % 6 / 3] = std::max(big[j % 6 / 3], K[j].back());
    const std::vector<std::vector<double>> bars = K;
    for (double times : {1.0, 1e8})
    {
        K = bars;
        for (auto &[node, list] : m->springs)
            if (index.count(node))
                for (const Spring &s : list)
                    for (int r = 0; r < 3; r++)
                        for (int c = r; c < 3; c++)
                            at(6 * index[node] + 3 * s.rot + r, 6 * index[node] + 3 * s.rot + c) += (s.rigid ? times * big[s.rot] : s.k) * s.d[r] * s.d[c];

        // K = L·D·Lᵀ.
        for (int j = 0; j < N; j++)
        {
            std::vector<double> &c = K[j];
            double diag = c.back();
            for (int i = top[j] + 1; i < j; i++)
                for (int r = std::max(top[i], top[j]); r < i; r++)
                    c[i - top[j]] -= K[i][r - top[i]] * c[r - top[j]];
            for (int i = top[j]; i < j; i++)
            {
                double g = c[i - top[j]];
                c[i - top[j]] = g / K[i].back();
                c.back() -= g * c[i - top[j]];
            }
            if (times == 1 && !(c.back() > 1e-9 * diag))
                return 44;
        }
    }

    // One combination per load case, its loads times its first multiplier.
    m->barResults.clear();
    m->reactions.clear();
    m->combTypes.clear();
    for (int lc : m->caseOrder)
    {
        std::vector<double> F(N, 0.0);
        double factor = m->cases[lc].factor;
        auto addNode = [&](int point, V f, V mm) {
            for (int i = 0; i < 3; i++)
                F[6 * point + i] += factor * f[i], F[6 * point + 3 + i] += factor * mm[i];
        };
        auto addAt = [&](int bar, double t, V f, V mm) {
            int e = std::min((int)(t * n), n - 1);
            double x = t * n - e;
            addNode(pts[bar][e], (1 - x) * f, (1 - x) * mm);
            addNode(pts[bar][e + 1], x * f, x * mm);
        };
        // A load per length, linear from relative position a to b, shared by each element's
        // shape functions (two Gauss points).
        auto addLine = [&](int bar, double a, double b, V f1, V m1, V f2, V m2, double L) {
            for (int e = 0; e < n; e++)
            {
                double lo = std::max(a, (double)e / n), hi = std::min(b, (e + 1.0) / n);
                for (int g = -1; g <= 1 && lo < hi; g += 2)
                {
                    double t = (lo + hi) / 2 + g * (hi - lo) / (2 * std::sqrt(3.0)), x = (t - a) / (b - a);
                    double w = (hi - lo) / 2 * L;
                    addAt(bar, t, w * ((1 - x) * f1 + x * f2), w * ((1 - x) * m1 + x * m2));
                }
            }
        };
        // A force at x goes to the nearest point of the nearest bar.
        auto addNear = [&](V x, V f) {
            int best = NONE;
            double dist = INFINITY, at = 0;
            for (auto &[id, b] : m->bars)
            {
                V p = m->nodes[b.n1], d = m->nodes[b.n2] - p;
                double t = std::min(1.0, std::max(0.0, dot(x - p, d) / dot(d, d)));
                if (norm(p + t * d - x) < dist)
                    best = id, dist = norm(p + t * d - x), at = t;
            }
            addAt(best, at, f, V{0, 0, 0});
        };
        for (auto &[lid, ld] : m->loads)
        {
            if (ld.lcase != lc)
                continue;
            for (int on : ld.on)
                if (ld.kind >= SURFACE)
                {
                    const Cladding &c = m->claddings[on];
                    V e[3], g = m->gravity, p{ld.v[0], ld.v[1], ld.v[2]};
                    double A = claddingAxes(c, e);
                    V total = ld.kind == SURFACE ? (ld.local ? A * (p[0] * e[0] + p[1] * e[1] + p[2] * e[2]) : A * p)
                            : ld.kind == WIND ? p[0] * A * e[2]
                            : ld.kind == SNOW ? p[0] * A * std::fabs(dot(e[2], g)) * g : p[0] * A * g;
                    if (ld.kind == CLADDING_DEAD && c.block != NONE)
                    {
                        // Half each to two points of the lowest edge, the block's distance from its ends.
                        size_t low = 0, k = c.pts.size();
                        for (size_t i = 1; i < k; i++)
                            if (dot(c.pts[i] + c.pts[(i + 1) % k], g) > dot(c.pts[low] + c.pts[(low + 1) % k], g))
                                low = i;
                        V a = c.pts[low], b = c.pts[(low + 1) % k];
                        const Block &bl = m->blocks[c.block];
                        double d = bl.relative ? bl.distance : bl.distance / norm(b - a);
                        addNear(a + d * (b - a), 0.5 * total);
                        addNear(b + d * (a - b), 0.5 * total);
                    }
                    else
                        for (V x : c.pts)
                            addNear(x, (1.0 / c.pts.size()) * total);
                }
            const std::vector<double> &v = ld.v;
            if (ld.kind == DEAD)
                for (auto &[id, b] : m->bars)
                {
                    V q = v[0] * m->materials[b.mat].rho * m->sections[b.sec].A * m->gravity;
                    addLine(id, 0, 1, q, V{}, q, V{}, norm(m->nodes[b.n2] - m->nodes[b.n1]));
                }
            for (int on : ld.on)
            {
                if (ld.kind == NODE && index.count(on))
                    addNode(index[on], V{v[0], v[1], v[2]}, V{v[3], v[4], v[5]});
                if (ld.kind != LINE && ld.kind != POINT)
                    continue;
                V ax[3], w[4];
                const Bar &b = m->bars[on];
                axes(m, b, ax);
                double L = norm(m->nodes[b.n2] - m->nodes[b.n1]);
                int first = ld.kind == LINE ? 2 : 1;
                for (int i = 0; i < 4; i++)
                {
                    V u{v[first + 3 * i], v[first + 3 * i + 1], v[first + 3 * i + 2]};
                    w[i] = ld.local ? u[0] * ax[0] + u[1] * ax[1] + u[2] * ax[2] : u;
                    if (ld.kind == POINT && i == 1)
                        break;
                }
                if (ld.kind == POINT)
                    addAt(on, v[0], w[0], w[1]);
                else if (ld.relative)
                    addLine(on, v[0], v[1], w[0], w[1], w[2], w[3], L);
                else
                    addLine(on, std::min(v[0] / L, 1.0), std::min(v[1] / L, 1.0), w[0], w[1], w[2], w[3], L);
            }
        }

        for (int j = 0; j < N; j++)
            for (int i = top[j]; i < j; i++)
                F[j] -= K[j][i - top[j]] * F[i];
        for (int j = 0; j < N; j++)
            F[j] /= K[j].back();
        for (int j = N - 1; j >= 0; j--)
            for (int i = top[j]; i < j; i++)
                F[i] -= K[j][i - top[j]] * F[j];

        // Forces at the cut points: the mean of the two elements' end forces inside the bar.
        for (auto &[id, p] : pts)
        {
            std::vector<Point> &res = m->barResults[id].emplace_back(n + 1, Point{});
            for (int e = 0; e < n; e++)
            {
                V ax[3];
                double L;
                M12 k = element(id, e, ax, L);
                std::array<double, 12> u, f{};
                for (int i = 0; i < 12; i++)
                    u[i] = F[6 * p[e + i / 6] + i % 6];
                u = toAxes(ax, u, false);
                for (int i = 0; i < 12; i++)
                    for (int j = 0; j < 12; j++)
                        f[i] += k[i][j] * u[j];
                double w0 = e == 0 ? 1 : 0.5, w1 = e == n - 1 ? 1 : 0.5;
                for (int i = 0; i < 6; i++)
                    res[e][3 + i] -= w0 * f[i], res[e + 1][3 + i] += w1 * f[6 + i];
            }
            for (int i = 0; i <= n; i++)
                for (int c = 0; c < 3; c++)
                    res[i][c] = F[6 * p[i] + c];
        }
        for (auto &[node, list] : m->springs)
        {
            std::array<double, 6> r{};
            for (const Spring &s : list)
                if (index.count(node))
                {
                    int d0 = 6 * index[node] + 3 * s.rot;
                    double f = (s.rigid ? 1e8 * big[s.rot] : s.k) * dot(s.d, V{F[d0], F[d0 + 1], F[d0 + 2]});
                    for (int c = 0; c < 3; c++)
                        r[3 * s.rot + c] -= f * s.d[c];
                }
            m->reactions[node].push_back(r);
        }
        m->combTypes.push_back(m->cases[lc].type);
    }
    m->n = n;
    return 0;
}

/// The checks shared by the result readers: 45 before a successful calculate, 4 for a bar
/// with no results, 57 for a combination index out of range.
static int readable(Model *m, int bar, int comb)
{
    if (!m->solved)
        return 45;
    if (bar != NONE && !m->barResults.count(bar))
        return 4;
    return comb != NONE && (comb < 0 || comb >= (int)m->combTypes.size()) ? 57 : 0;
}

/// A result at relative position t: linear between the result points.
static Point resultAt(Model *m, int bar, int comb, double t)
{
    const std::vector<Point> &p = m->barResults[bar][comb];
    int i = std::min((int)(t * m->n), m->n - 1);
    double x = t * m->n - i;
    Point r;
    for (int c = 0; c < 9; c++)
        r[c] = (1 - x) * p[i][c] + x * p[i + 1][c];
    return r;
}

static int newLoad(Model *m, int id, int lcase, int kind, std::vector<double> v, bool relative = false, bool local = false)
{
    if (m->loads.count(id))
        return 23;
    if (!m->cases.count(lcase))
        return 25;
    m->loads[id] = Load{kind, lcase, v, relative, local, {}};
    return 0;
}

/// Sets a load of one of the kinds on a node or bar; missing is the code when that is missing.
static int setLoad(Model *m, int id, std::set<int> kinds, int on, int missing)
{
    auto it = m->loads.find(id);
    if (it == m->loads.end() || !kinds.count(it->second.kind))
        return 22;
    if (missing)
        return missing;
    it->second.on.push_back(on);
    return 0;
}

extern "C" {

// ---- Model ----

Model *SML_CreateModel() { return new Model(); }

Model *SML_CreateModelWithRecorder(const char *path)
{
    FILE *f = fopen(path, "w");
    if (!f)
        return nullptr;
    Model *m = new Model();
    m->rec = f;
    return m;
}

void SML_DestroyModel(Model *m)
{
    REC();
    if (m->rec)
        fclose(m->rec);
    delete m;
}

void SML_SetGravityAxis(Model *m, double x, double y, double z, int *err)
{
    REC(x, y, z);
    V g{x, y, z};
    *err = norm(g) == 0 ? 2 : 0;
    if (!*err)
        m->gravity = unit(g);
    for (auto &[node, list] : m->springs)
        for (Spring &s : list)
            if (s.gravity)
                s.d = m->gravity;
}

void SML_LocalCoordinateType(Model *m, int a)
{
    REC(a);
    if (a >= 0 && a <= 2)
        m->coord = a;
}

// ---- Geometry ----

void SML_AddNode(Model *m, int id, double x, double y, double z, int *err)
{
    REC(id, x, y, z);
    *err = m->nodes.count(id) ? 7 : 0;
    if (!*err)
        m->nodes[id] = V{x, y, z};
}

void SML_AddBar(Model *m, int id, int n1, int n2, double gamma, int *err)
{
    REC(id, n1, n2, gamma);
    *err = addBar(m, BAR, id, n1, n2, gamma);
}

void SML_AddMullion(Model *m, int id, int n1, int n2, double gamma, int *err)
{
    REC(id, n1, n2, gamma);
    *err = addBar(m, MULLION, id, n1, n2, gamma);
}

void SML_AddTransom(Model *m, int id, int n1, int n2, double gamma, int *err)
{
    REC(id, n1, n2, gamma);
    *err = addBar(m, TRANSOM, id, n1, n2, gamma);
}

void SML_AddMaterial(Model *m, int id, double E, double nu, double fy, double rho, int *err)
{
    REC(id, E, nu, fy, rho);
    *err = m->materials.count(id) ? 9 : E <= 0 ? 11 : nu <= 0 ? 12 : fy <= 0 ? 13 : 0;
    if (!*err)
        m->materials[id] = Material{E, nu, fy, rho};
}

void SML_AddSection(Model *m, int id, double A, double Ix, double Iy, double Iz, double Wy, double Wz, double extra, int *err)
{
    REC(id, A, Ix, Iy, Iz, Wy, Wz, extra);
    double v[] = {A, Ix, Iy, Iz, Wy, Wz};
    *err = m->sections.count(id) ? 14 : 0;
    for (int i = 0; i < 6 && !*err; i++)
        if (v[i] <= 0)
            *err = 16 + i;
    if (!*err)
        m->sections[id] = Section{A, Ix, Iy, Iz, Wy, Wz, extra};
}

void SML_SetBarSection(Model *m, int id, int sec, int *err) { REC(id, sec); *err = setSection(m, BAR, id, sec); }
void SML_SetMullionSection(Model *m, int id, int sec, int *err) { REC(id, sec); *err = setSection(m, MULLION, id, sec); }
void SML_SetTransomSection(Model *m, int id, int sec, int *err) { REC(id, sec); *err = setSection(m, TRANSOM, id, sec); }
void SML_SetBarMaterial(Model *m, int id, int mat, int *err) { REC(id, mat); *err = setMaterial(m, BAR, id, mat); }
void SML_SetMullionMaterial(Model *m, int id, int mat, int *err) { REC(id, mat); *err = setMaterial(m, MULLION, id, mat); }
void SML_SetTransomMaterial(Model *m, int id, int mat, int *err) { REC(id, mat); *err = setMaterial(m, TRANSOM, id, mat); }

void SML_GetLocalCoordSystem(Model *m, int id, double *ox, double *oy, double *oz, double *x1, double *x2, double *x3,
                             double *y1, double *y2, double *y3, double *z1, double *z2, double *z3, int *err)
{
    REC(id);
    Bar *b = findBar(m, id, BAR);
    *err = b ? 0 : 4;
    if (!b)
        return;
    V e[3], o = m->nodes[b->n1];
    axes(m, *b, e);
    double *out[] = {ox, oy, oz, x1, x2, x3, y1, y2, y3, z1, z2, z3};
    for (int i = 0; i < 12; i++)
        *out[i] = i < 3 ? o[i] : e[i / 3 - 1][i % 3];
}

// ---- Supports ----

void SML_AddSupport(Model *m, int id, double ax, double ay, double az, int ux, int uy, int uz, int rx, int ry, int rz,
                    double kux, double kuy, double kuz, double krx, double kry, double krz, int *err)
{
    REC(id, ax, ay, az, ux, uy, uz, rx, ry, rz, kux, kuy, kuz, krx, kry, krz);
    *err = m->supports.count(id) ? 30 : 0;
    if (!*err)
        m->supports[id] = Support{V{ax, ay, az}, {ux != 0, uy != 0, uz != 0, rx != 0, ry != 0, rz != 0}, {kux, kuy, kuz, krx, kry, krz}};
}

void SML_SetSupport(Model *m, int node, int id, int *err)
{
    REC(node, id);
    *err = !m->nodes.count(node) ? 8 : !m->supports.count(id) ? 29 : 0;
    if (*err)
        return;
    const Support &s = m->supports[id];
    for (int i = 0; i < 6; i++)
        if (s.rigid[i] || s.k[i] != 0)
        {
            V d{0, 0, 0};
            d[i % 3] = 1;
            m->springs[node].push_back(Spring{i >= 3, turn(d, s.angles[0], s.angles[1], s.angles[2]), s.k[i], s.rigid[i]});
        }
}

void SML_AddDeadLoadSupport(Model *m, int node, int *err)
{
    REC(node);
    *err = m->nodes.count(node) ? 0 : 8;
    if (!*err)
        m->springs[node].push_back(Spring{false, m->gravity, 0, true, true});
}

void SML_AddWindLoadSupport(Model *m, int node, double ax, double ay, double az, int *err)
{
    REC(node, ax, ay, az);
    *err = m->nodes.count(node) ? 0 : 8;
    if (!*err)
        m->springs[node].push_back(Spring{false, turn(V{1, 0, 0}, ax, ay, az), 0, true});
}

void SML_SetExpansionJoint(Model *m, int node, int fixed, int *err)
{
    REC(node, fixed);
    *err = m->nodes.count(node) ? 0 : 8;
    if (*err)
        return;
    if (fixed)
        m->joints.erase(node);
    else
        m->joints.insert(node);
}

void SML_AddReleases(Model *m, int id, int ux1, int uy1, int uz1, int rx1, int ry1, int rz1,
                     int ux2, int uy2, int uz2, int rx2, int ry2, int rz2, int *err)
{
    REC(id, ux1, uy1, uz1, rx1, ry1, rz1, ux2, uy2, uz2, rx2, ry2, rz2);
    *err = m->releases.count(id) ? 63 : 0;
    if (!*err)
        m->releases[id] = {ux1 != 0, uy1 != 0, uz1 != 0, rx1 != 0, ry1 != 0, rz1 != 0,
                           ux2 != 0, uy2 != 0, uz2 != 0, rx2 != 0, ry2 != 0, rz2 != 0};
}

void SML_SetBarReleases(Model *m, int bar, int id, int *err)
{
    REC(bar, id);
    *err = !m->bars.count(bar) ? 4 : !m->releases.count(id) ? 64 : 0;
    if (!*err)
        m->bars[bar].rel = id;
}

// ---- Loads ----

void SML_AddLoadCase(Model *m, int id, int type, double m1, double m2, double m3, double m4, int *err)
{
    REC(id, type, m1, m2, m3, m4);
    *err = m->cases.count(id) ? 24 : m1 <= 0 || m2 < 0 || m3 < 0 || m4 < 0 ? 26 : 0;
    if (*err)
        return;
    m->cases[id] = Case{type, m1};
    m->caseOrder.push_back(id);
}

void SML_AddDeadLoad(Model *m, int id, int lcase, double factor, int *err)
{
    REC(id, lcase, factor);
    *err = newLoad(m, id, lcase, DEAD, {factor});
}

void SML_AddNodeLoad(Model *m, int id, int lcase, double ax, double ay, double az, double fx, double fy, double fz,
                     double mx, double my, double mz, int *err)
{
    REC(id, lcase, ax, ay, az, fx, fy, fz, mx, my, mz);
    V f = turn(V{fx, fy, fz}, ax, ay, az), mm = turn(V{mx, my, mz}, ax, ay, az);
    *err = newLoad(m, id, lcase, NODE, {f[0], f[1], f[2], mm[0], mm[1], mm[2]});
}

void SML_SetNodeLoad(Model *m, int id, int node, int *err)
{
    REC(id, node);
    *err = setLoad(m, id, {NODE}, node, m->nodes.count(node) ? 0 : 8);
}

void SML_AddBarLoad(Model *m, int id, int lcase, double ax, double ay, double az, double a, double b,
                    double fx1, double fy1, double fz1, double mx1, double my1, double mz1,
                    double fx2, double fy2, double fz2, double mx2, double my2, double mz2, int relative, int local, int *err)
{
    REC(id, lcase, ax, ay, az, a, b, fx1, fy1, fz1, mx1, my1, mz1, fx2, fy2, fz2, mx2, my2, mz2, relative, local);
    std::vector<double> v{a, b};
    for (V u : {V{fx1, fy1, fz1}, V{mx1, my1, mz1}, V{fx2, fy2, fz2}, V{mx2, my2, mz2}})
        for (double c : turn(u, ax, ay, az))
            v.push_back(c);
    *err = m->loads.count(id) || !m->cases.count(lcase) || (a >= 0 && b >= a && (!relative || b <= 1))
               ? newLoad(m, id, lcase, LINE, v, relative, local) : 62;
}

void SML_AddPointLoad(Model *m, int id, int lcase, double d, double ax, double ay, double az, double fx, double fy, double fz,
                      double mx, double my, double mz, int local, int *err)
{
    REC(id, lcase, d, ax, ay, az, fx, fy, fz, mx, my, mz, local);
    V f = turn(V{fx, fy, fz}, ax, ay, az), mm = turn(V{mx, my, mz}, ax, ay, az);
    *err = m->loads.count(id) || !m->cases.count(lcase) || (d >= 0 && d <= 1)
               ? newLoad(m, id, lcase, POINT, {d, f[0], f[1], f[2], mm[0], mm[1], mm[2]}, true, local) : 62;
}

void SML_SetBarLoad(Model *m, int id, int bar, int *err)
{
    REC(id, bar);
    *err = setLoad(m, id, {LINE, POINT}, bar, m->bars.count(bar) ? 0 : 4);
}

// ---- Analysis ----

void SML_SetResultsDivision(Model *m, int n, int *err)
{
    REC(n);
    *err = n <= 2 ? 58 : 0;
    if (!*err)
        m->division = n;
}

void SML_Calculate(Model *m, int *isStability, int *err)
{
    REC();
    m->solved = false;
    *err = analyse(m);
    m->solved = *err == 0;
    *isStability = m->solved;
}

// ---- Results ----

int SML_GetCombinationCount(Model *m, int *err)
{
    REC();
    *err = readable(m, NONE, NONE);
    return *err ? 0 : (int)m->combTypes.size();
}

int SML_GetCombinationType(Model *m, int comb, int *err)
{
    REC(comb);
    *err = readable(m, NONE, comb);
    return *err ? 0 : m->combTypes[comb];
}

int SML_GetResultsNumberOfDivision(Model *m, int bar, int *err)
{
    REC(bar);
    *err = readable(m, bar, NONE);
    return *err ? 0 : m->n + 1;
}

double SML_GetResultsPosition(Model *m, int bar, int i, int *err)
{
    REC(bar, i);
    *err = readable(m, bar, NONE);
    if (!*err && (i < 0 || i > m->n))
        *err = 65;
    return *err ? 0 : (double)i / m->n;
}

void SML_GetResultsPositions(Model *m, int bar, double *out, int count, int *err)
{
    REC(bar, count);
    *err = readable(m, bar, NONE);
    if (!*err && count < m->n + 1)
        *err = 65;
    for (int i = 0; !*err && i <= m->n; i++)
        out[i] = (double)i / m->n;
}

void SML_GetResultDisplacement(Model *m, int bar, int comb, double pos, int local, double *dx, double *dy, double *dz, int *err)
{
    REC(bar, comb, pos, local);
    *err = readable(m, bar, comb);
    if (!*err && (pos < 0 || pos > 1))
        *err = 62;
    if (*err)
        return;
    Point p = resultAt(m, bar, comb, pos);
    V u{p[0], p[1], p[2]}, e[3];
    axes(m, m->bars[bar], e);
    if (local)
        u = V{dot(u, e[0]), dot(u, e[1]), dot(u, e[2])};
    *dx = u[0], *dy = u[1], *dz = u[2];
}

static void forces(const Point &p, double *out[6])
{
    for (int i = 0; i < 6; i++)
        *out[i] = p[3 + i];
}

void SML_GetResultForce(Model *m, int bar, int comb, double pos, double *N, double *Vy, double *Vz, double *Mx, double *My, double *Mz, int *err)
{
    REC(bar, comb, pos);
    *err = readable(m, bar, comb);
    if (!*err && (pos < 0 || pos > 1))
        *err = 62;
    double *out[] = {N, Vy, Vz, Mx, My, Mz};
    if (!*err)
        forces(resultAt(m, bar, comb, pos), out);
}

void SML_GetResultForceByIndex(Model *m, int bar, int comb, int i, double *N, double *Vy, double *Vz, double *Mx, double *My, double *Mz, int *err)
{
    REC(bar, comb, i);
    *err = readable(m, bar, comb);
    if (!*err && (i < 0 || i > m->n))
        *err = 65;
    double *out[] = {N, Vy, Vz, Mx, My, Mz};
    if (!*err)
        forces(m->barResults[bar][comb][i], out);
}

void SML_GetResultReaction(Model *m, int node, int comb, double *fx, double *fy, double *fz, double *mx, double *my, double *mz, int *err)
{
    REC(node, comb);
    *err = readable(m, NONE, NONE);
    if (!*err)
        *err = !m->nodes.count(node) ? 8 : !m->reactions.count(node) ? 66 : readable(m, NONE, comb);
    if (*err)
        return;
    double *out[] = {fx, fy, fz, mx, my, mz};
    for (int i = 0; i < 6; i++)
        *out[i] = m->reactions[node][comb][i];
}

// ---- Cladding ----

void SML_AddCladding(Model *m, int id, int *err)
{
    REC(id);
    *err = m->claddings.count(id) ? 31 : 0;
    if (!*err)
        m->claddings[id] = Cladding();
}

void SML_AddNode2Cladding(Model *m, int id, double x, double y, double z, int *err)
{
    REC(id, x, y, z);
    *err = m->claddings.count(id) ? 0 : 32;
    if (!*err)
        m->claddings[id].pts.push_back(V{x, y, z});
}

void SML_ValidateCladding(Model *m, int id, int *err)
{
    REC(id);
    *err = m->claddings.count(id) ? validate(m->claddings[id]) : 32;
}

void SML_AddSurfaceLoadCladding(Model *m, int id, int lcase, double px, double py, double pz, int local, int *err)
{
    REC(id, lcase, px, py, pz, local);
    *err = newLoad(m, id, lcase, SURFACE, {px, py, pz}, false, local);
}

void SML_AddWindLoadCladding(Model *m, int id, int lcase, double p, int *err)
{
    REC(id, lcase, p);
    *err = newLoad(m, id, lcase, WIND, {p, 0, 0});
}

void SML_AddSnowLoadCladding(Model *m, int id, int lcase, double p, int *err)
{
    REC(id, lcase, p);
    *err = newLoad(m, id, lcase, SNOW, {p, 0, 0});
}

void SML_AddDeadLoadCladding(Model *m, int id, int lcase, double p, int *err)
{
    REC(id, lcase, p);
    *err = newLoad(m, id, lcase, CLADDING_DEAD, {p, 0, 0});
}

void SML_SetCladdingLoad(Model *m, int id, int cladding, int *err)
{
    REC(id, cladding);
    *err = setLoad(m, id, {SURFACE, WIND, SNOW, CLADDING_DEAD}, cladding, m->claddings.count(cladding) ? 0 : 32);
}

void SML_AddGlazingBlock(Model *m, int id, double distance, int relative, int *err)
{
    REC(id, distance, relative);
    *err = m->blocks.count(id) ? 28 : distance < 0 || (relative && distance > 1) ? 62 : 0;
    if (!*err)
        m->blocks[id] = Block{distance, relative != 0};
}

void SML_SetCladdingGlazingBlock(Model *m, int cladding, int block, int *err)
{
    REC(cladding, block);
    *err = !m->claddings.count(cladding) ? 32 : !m->blocks.count(block) ? 27 : 0;
    if (!*err)
        m->claddings[cladding].block = block;
}

// ---- Design checks ----

static int setLimit(Model *m, int id, int kind, std::array<double, 3> limit, bool bad)
{
    Bar *b = findBar(m, id, kind);
    if (!b)
        return 4;
    if (bad)
        return 61;
    b->limitKind = kind + 1;
    b->limit = limit;
    return 0;
}

void SML_AddLimitDisplacement(Model *m, int id, double abs, double rel, int useRel, int *err)
{
    REC(id, abs, rel, useRel);
    *err = m->limits.count(id) ? 59 : abs <= 0 || (useRel && rel <= 0) ? 61 : 0;
    if (!*err)
        m->limits[id] = {abs, rel, (double)(useRel != 0)};
}

void SML_SetBarLimitDisplacement(Model *m, int bar, int id, int *err)
{
    REC(bar, id);
    *err = !m->bars.count(bar) ? 4 : !m->limits.count(id) ? 60 : setLimit(m, bar, BAR, m->limits[id], false);
}

void SML_AddLimitDeflectionMullion(Model *m, int bar, double abs, double rel, int *err)
{
    REC(bar, abs, rel);
    *err = setLimit(m, bar, MULLION, {abs, rel, 0}, abs <= 0 || rel <= 0);
}

void SML_AddLimitDeflectionTransom(Model *m, int bar, double absDead, double relDead, double relWind, int *err)
{
    REC(bar, absDead, relDead, relWind);
    *err = setLimit(m, bar, TRANSOM, {absDead, relDead, relWind}, absDead <= 0 || relDead <= 0 || relWind <= 0);
}

/// Over points and combinations: the largest deflection from the chord of the end
/// displacements in local y and z, and the largest |N|, |My| and |Mz|.
static void extremes(Model *m, int bar, double d[2], double f[3])
{
    V e[3];
    axes(m, m->bars[bar], e);
    d[0] = d[1] = f[0] = f[1] = f[2] = 0;
    for (const std::vector<Point> &p : m->barResults[bar])
        for (int i = 0; i <= m->n; i++)
        {
            double t = (double)i / m->n;
            for (int a = 0; a < 2; a++)
            {
                double u = 0;
                for (int c = 0; c < 3; c++)
                    u += e[1 + a][c] * (p[i][c] - (1 - t) * p[0][c] - t * p[m->n][c]);
                d[a] = std::max(d[a], std::fabs(u));
            }
            f[0] = std::max(f[0], std::fabs(p[i][3]));
            f[1] = std::max(f[1], std::fabs(p[i][7]));
            f[2] = std::max(f[2], std::fabs(p[i][8]));
        }
}

/// The bar's deflection limits in local y and z from its length; false when it has none.
static bool limits(Model *m, const Bar &b, double l[2])
{
    double L = norm(m->nodes[b.n2] - m->nodes[b.n1]);
    const std::array<double, 3> &v = b.limit;
    if (b.limitKind == 1 + BAR)
        l[0] = l[1] = v[2] ? std::min(v[0], v[1] * L) : v[0];
    else if (b.limitKind == 1 + MULLION)
        l[0] = l[1] = std::min(v[0], v[1] * L);
    else if (b.limitKind == 1 + TRANSOM)
        l[0] = v[2] * L, l[1] = std::min(v[0], v[1] * L);
    return b.limitKind != 0;
}

void SML_GetResultRatioForDisplacement(Model *m, int bar, double *r1, double *r2, double *d1, double *d2, double *l1, double *l2, int *err)
{
    REC(bar);
    double d[2], f[3], l[2];
    *err = !m->bars.count(bar) ? 4 : readable(m, bar, NONE);
    if (!*err && !limits(m, m->bars[bar], l))
        *err = 60;
    if (*err)
        return;
    extremes(m, bar, d, f);
    *d1 = d[0], *d2 = d[1], *l1 = l[0], *l2 = l[1], *r1 = d[0] / l[0], *r2 = d[1] / l[1];
}

void SML_GetResultRatioForStress(Model *m, int bar, int type, double *ratio, double *stress, double *limit, int *err)
{
    REC(bar, type);
    *err = !m->bars.count(bar) ? 4 : readable(m, bar, NONE);
    if (!*err && (type < 0 || type > 2))
        *err = 1;
    if (*err)
        return;
    const Bar &b = m->bars[bar];
    const Section &s = m->sections[b.sec];
    double top = 0;
    for (const std::vector<Point> &p : m->barResults[bar])
        for (const Point &q : p)
            top = std::max(top, (type != 2) * std::fabs(q[3]) / s.A + (type != 1) * (std::fabs(q[7]) / s.Wy + std::fabs(q[8]) / s.Wz));
    *stress = top;
    *limit = m->materials[b.mat].fy;
    *ratio = top / *limit;
}

void SML_GetResultMinimumSection(Model *m, int bar, double *ix, double *iy, double *iz, double *w1, double *w2, int *err)
{
    REC(bar);
    *err = !m->bars.count(bar) ? 4 : readable(m, bar, NONE);
    if (*err)
        return;
    const Bar &b = m->bars[bar];
    const Section &s = m->sections[b.sec];
    double d[2], f[3], l[2], fy = m->materials[b.mat].fy;
    extremes(m, bar, d, f);
    *w1 = f[1] / fy, *w2 = f[2] / fy;
    bool limited = limits(m, b, l);
    double r1 = limited ? d[0] / l[0] : 0, r2 = limited ? d[1] / l[1] : 0;
    *iy = s.Iy * r2, *iz = s.Iz * r1, *ix = s.Ix * std::max(r1, r2);
}

}
